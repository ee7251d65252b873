/*
 * Runs one level scene. Awake clears the static counters and reads this level's settings from a
 * sibling vlastnosti_leveliek_skript component; Start finds the UI objects by path and fades the
 * cover panel out. Every 30 frames Update refreshes the counter text, and that refresh decides
 * when to show the finish textbox or call zavolaj_well_done; failed_prid shows the failure panel
 * instead. Both end screens lead to continue_btn_click or restart_btn_click, which store the next
 * scene name on _menu and activate the preloaded _scene_medzi. The static flags well_done_vybehlo
 * and failed_vybehlo gate input and keep the end screens exclusive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class _game : MonoBehaviour
{
	[HideInInspector] public bool level_destroyed;
	[HideInInspector] public bool level_eaten = true;
	[HideInInspector] public bool boss_level;
	[HideInInspector] public bool poschodova_levelka;
	[TooltipAttribute("ak 0 tak sa ignoruje")] [HideInInspector] public int vlastne_to_eat;
	[TooltipAttribute("ak 0 tak sa ignoruje")] [HideInInspector] public int vlastne_to_destroy;
	[HideInInspector] public int pozadie = 1;



	private PlaySound ps;
	private RectTransform zakrytie;
	private RectTransform options_menu;
	private RectTransform options_poz;
	private RectTransform failed;
	/// <summary>
	/// Static, so each value survives scene loads; Start sets both back to false for every level.
	/// </summary>
	public static bool well_done_vybehlo = false;
	public static bool failed_vybehlo = false;

	private TextMeshProUGUI eaten_txt;
	private TextMeshProUGUI level_txt;
	private TextMeshProUGUI score_txt;
	/// <summary>
	/// Static counters compared against to_eat and to_destroy; resetuj_staticke_premenne zeroes
	/// them in Awake.
	/// </summary>
	public static int pocet_eaten = 0;
	public static int pocet_destroyed = 0;
	public static int to_eat = 0;
	public static int to_destroy = 0;
	public static bool options_menu_prislo = false;
	private dino_controller dc;
	[HideInInspector] public int score_level = 0;

	private GameObject vzor_skore;
	private Transform bordel;
	private GameObject textbox_left;
	private GameObject textbox_right;
	private GameObject ovladanie;
	/// <summary>
	/// Latches after the first finish condition is met, so the textbox or well done fires at most
	/// once per scene.
	/// </summary>
	private bool go_to_the_finish_ukazane = false;

	/// <summary>
	/// Holds the preloaded _scene_medzi load; it stays null until the opening fade finishes.
	/// </summary>
	private AsyncOperation ao;
	private float cas_posledneho_score;
	/// <summary>
	/// Running sum of points scored less than a second apart (see pridaj_score).
	/// </summary>
	private int hodnota_serie;

	void Awake()
	{
		// Must run before Start and before other scripts read the statics, because the previous
		// level's values are still in them.
		resetuj_staticke_premenne();
		preber_vlastnosti_levelky();

	}

	void Start()
	{
		textbox_left = GameObject.Find("Canvas/textboxy/textbox_left");
		textbox_right = GameObject.Find("Canvas/textboxy/textbox_right");
		_moje.tween_alpha_tmpro(textbox_left, 0, 0);
		_moje.tween_alpha_tmpro(textbox_right, 0, 0);
		LeanTween.alpha(textbox_left.transform.Find("sipka").GetComponent<RectTransform>(), 0, 0);
		LeanTween.alpha(textbox_right.transform.Find("sipka").GetComponent<RectTransform>(), 0, 0);

		dc = GameObject.Find("trex").GetComponent<dino_controller>();
		_menu.ukaz_hned_levelky = true;

		well_done_vybehlo = false;
		failed_vybehlo = false;
		ps = GameObject.Find("Canvas/gramec").GetComponent<PlaySound>();
		options_menu = GameObject.Find("options_menu").GetComponent<RectTransform>();
		options_poz = GameObject.Find("options_pozadie").GetComponent<RectTransform>();
		failed = GameObject.Find("Canvas").transform.Find("failed").GetComponent<RectTransform>();
		eaten_txt = GameObject.Find("Canvas/scalovacka/eaten_txt").GetComponent<TextMeshProUGUI>();
		level_txt = GameObject.Find("Canvas/scalovacka/level_txt").GetComponent<TextMeshProUGUI>();
		score_txt = GameObject.Find("Canvas/score_txt").GetComponent<TextMeshProUGUI>();
		score_txt.gameObject.SetActive(false);

		vzor_skore = GameObject.Find("zdroje").transform.Find("skore_obj").gameObject;
		bordel = GameObject.Find("bordel").transform;

		zakrytie = GameObject.Find("Canvas_zakrytie").transform.Find("zakrytie").GetComponent<RectTransform>();
		zakrytie.gameObject.SetActive(true);
		// The cover is first set opaque instantly. After 0.6 s it fades to transparent over 2 s,
		// then it is hidden and the next scene starts loading in the background.
		LeanTween.alpha(zakrytie, 1.0f, 0.0f);
		LeanTween.alpha(zakrytie, 0.0f, 2.0f).setDelay(0.6f).setOnComplete(() =>
		{
			zakrytie.gameObject.SetActive(false);
			StartCoroutine(AsynchronousLoad("_scene_medzi"));
		});
		// Delayed 0.3 s; by then the level settings are read, so the first text refresh shows the
		// right targets.
		LeanTween.delayedCall(0.3f, () =>
		{
			options_menu.gameObject.SetActive(false);
			failed.gameObject.SetActive(false);
			System.GC.Collect();
			aktualizuj_texty_game();
		});
		zahraj_melodiu2();

		options_menu_prislo = false;
		ovladanie = GameObject.Find("Canvas/ovladanie").gameObject;


	}
	public void preber_vlastnosti_levelky() // volane aj pre medzisceny
	{
		// The level number indexes vlastnost_levelky directly, so the array needs an entry for
		// every level number that can occur.
		int aktualna_levelka_v_hre_staci = _moje.levelka_podla_sceny();
		level_eaten = GetComponent<vlastnosti_leveliek_skript>().vlastnost_levelky[aktualna_levelka_v_hre_staci].level_eaten;
		level_destroyed = GetComponent<vlastnosti_leveliek_skript>().vlastnost_levelky[aktualna_levelka_v_hre_staci].level_destroyed;
		boss_level = GetComponent<vlastnosti_leveliek_skript>().vlastnost_levelky[aktualna_levelka_v_hre_staci].boss_level;
		poschodova_levelka = GetComponent<vlastnosti_leveliek_skript>().vlastnost_levelky[aktualna_levelka_v_hre_staci].poschodova_levelka;
		vlastne_to_eat = GetComponent<vlastnosti_leveliek_skript>().vlastnost_levelky[aktualna_levelka_v_hre_staci].vlastne_to_eat;
		vlastne_to_destroy = GetComponent<vlastnosti_leveliek_skript>().vlastnost_levelky[aktualna_levelka_v_hre_staci].vlastne_to_destroy;
		pozadie = GetComponent<vlastnosti_leveliek_skript>().vlastnost_levelky[aktualna_levelka_v_hre_staci].pozadie;
		nastav_pozadie();
	}



	public void aktualizuj_texty_game() // ked sa pocet eaten zmeni
	{
		// A non-zero per-level value overrides the target; 0 keeps whatever the static holds (0
		// after Awake).
		if (vlastne_to_destroy != 0)
		{
			to_destroy = vlastne_to_destroy;
		}
		if (vlastne_to_eat != 0)
		{
			to_eat = vlastne_to_eat;
		}


		level_txt.text = "level " + _moje.levelka_podla_sceny();

		if (!level_destroyed)
		{
			// The half-size rich-text spaces put a narrow gap on each side of the colon.
			eaten_txt.text = "eaten " + pocet_eaten + "<size=50%> <size=100%>:<size=50%> <size=100%>" + to_eat;
		}
		if (level_destroyed)
		{
			eaten_txt.text = "destroyed " + pocet_destroyed + "<size=50%> <size=100%>:<size=50%> <size=100%>" + to_destroy;
		}

		// When the level is not a boss level, reaching the target only shows the finish textbox.
		// When it is a boss level, reaching the target calls zavolaj_well_done directly.
		if (!go_to_the_finish_ukazane)
		{
			if (!level_destroyed)
			{
				if (pocet_eaten >= to_eat)
				{
					go_to_the_finish_ukazane = true;
					print("go to pretoze pocet_eaten == to_eat");
					ukaz_textbox("GO TO THE \nFINISH", true, true, "blesk");
				}
			}
			if (level_destroyed)
			{
				if (pocet_destroyed >= to_destroy)
				{
					go_to_the_finish_ukazane = true;
					if (!boss_level)
					{
						print("go to pretoze pocet_destroyed == to_destroy");
						ukaz_textbox("GO TO THE \nFINISH", true, true, "blesk");
					}
					if (boss_level)
					{
						print("zavolaj well_done pretoze boss_level== true && pocet_destroyed == to_destroy");
						zavolaj_well_done();
					}
				}
			}

			// This check still runs in the same call that set the latch above, so a boss eaten
			// level ends here.
			if (level_eaten && boss_level && pocet_eaten >= to_eat)
			{
				print("zavolaj well_done pretoze boss_level== true && pocet_eaten == to_eat");
				zavolaj_well_done();
			}
		}

	}


	void Update()
	{
		// The text is refreshed only while neither end screen is up; this polling is also what
		// detects the finish condition.
		if ((Time.frameCount % 30 == 0) && !well_done_vybehlo && !failed_vybehlo)
		{
			aktualizuj_texty_game();
		}

		//control
		if (Input.GetKeyDown(KeyCode.Space))
		{
			// When the well done panel is up, Space continues. It restarts only if the failed
			// panel is up without well done.
			if (well_done_vybehlo)
			{
				continue_btn_click();
			}
			if ((failed_vybehlo == true) && (well_done_vybehlo == false))
			{
				restart_btn_click();
			}
		}
		// Escape and P toggle the options menu; options_menu_prislo tracks which way.
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.P))
		{
			if (!options_menu_prislo)
			{
				options_menu_prid();
			}
			else
			{
				options_menu_odid();
			}
		}
		//klavesove skratky
		if (Input.GetKeyDown(KeyCode.R))
		{
			// R restarts at any time, even during play or with a panel up.
			restart_btn_click();
		}
	}



	public void zavolaj_well_done()
	{
		// Runs only if neither end screen has been shown yet. Once failed is shown, well done can
		// never appear.
		if (!well_done_vybehlo && !failed_vybehlo)
		{
			well_done_vybehlo = true;
			dc.weapon_bary_odid();
			schovaj_textboxy();
			eaten_txt.gameObject.SetActive(false);
			level_txt.gameObject.SetActive(false);

			_menu.zemetrasenie(0.4f, 0.12f);

			// After 0.3 s the level melody is stopped, chosen by level parity as in
			// zahraj_melodiu2, and a melodia3 track starts.
			LeanTween.delayedCall(0.3f, () =>
			{
				if (neparna_levelka())
				{
					ps.zastav("melodia2_1");
				}
				else
				{
					ps.zastav("melodia2_2");
				}
				zahraj_melodiu3();
			});


			GameObject.Find("Canvas").transform.Find("well_done").GetComponent<well_done_skript>().well_done_prid();
			vypni_ovladanie_dina();
			ps.zahraj_shot("potlesk1");
			ps.zahraj_shot("svih3");
		}
	}

	public void vypni_ovladanie_dina()
	{
		print("vypni_ovladanie_dina() ");
		// Only resets the main camera: zoom 3, with no extra or android offsets.
		Awesome2DCamera kamera = Camera.main.GetComponent<Awesome2DCamera>();
		kamera.minZoom = 3f;
		kamera.extra_offset = Vector2.zero;
		kamera.extra_zoom = 0f;
		kamera.android_offset = Vector2.zero;
	}

	public void options_menu_prid()
	{
		ovladanie.SetActive(false);
		options_menu_prislo = true;
		options_menu.gameObject.SetActive(true);
		// The background alpha is set to 0 and then straight to 0.5. moveX to 0 brings the menu on
		// screen, and options_menu_odid moves it back to -1600.
		LeanTween.alpha(options_poz, 0f, 0f);
		LeanTween.alpha(options_poz, 0.5f, 0f);
		LeanTween.moveX(options_menu, 0, 0);
		buttony_aktivne(false);
		zastav_hru();
	}
	public void options_menu_odid()
	{
		// Controls reappear only if no end screen is showing.
		if (!well_done_vybehlo && !failed_vybehlo)
		{ ovladanie.SetActive(true); }

		options_menu_prislo = false;
		LeanTween.moveX(options_menu, -1600, 0);
		options_menu.gameObject.SetActive(false);
		buttony_aktivne(true);
		Camera.main.GetComponent<set_cursor>().OnMouseExit();
		spusti_hru();

	}

	/// <summary>
	/// Shows or hides the buttons children of the well_done and failed objects when they exist, so
	/// they cannot be clicked behind the options menu.
	/// </summary>
	public void buttony_aktivne(bool pravda)
	{
		//zakaze pridit na btn's
		if (GameObject.Find("well_done") != null && GameObject.Find("well_done").transform.Find("buttons") != null)
			GameObject.Find("well_done").transform.Find("buttons").gameObject.SetActive(pravda);
		if (GameObject.Find("failed") != null && GameObject.Find("failed").transform.Find("buttons") != null)
			GameObject.Find("failed").transform.Find("buttons").gameObject.SetActive(pravda);

	}

	/// <summary>
	/// Freezes scaled time and mutes audio. The dino component is disabled only while zivot &gt; 0,
	/// and spusti_hru re-enables it under the same condition.
	/// </summary>
	public static void zastav_hru()
	{
		Time.timeScale = 0f;
		AudioListener.volume = 0f;
		dino_controller dino = GameObject.Find("trex").GetComponent<dino_controller>();
		if (dino.zivot > 0)
			dino.enabled = false;

		_moje.zastav_trasenie();
	}
	public static void spusti_hru()
	{
		Time.timeScale = 1f;
		AudioListener.volume = 1f;
		dino_controller dino = GameObject.Find("trex").GetComponent<dino_controller>();
		if (dino.zivot > 0)
			dino.enabled = true;

	}




	public void failed_prid(string dovod)
	{
		if (!well_done_vybehlo)
		{
			dc.weapon_bary_odid();

			score_txt.gameObject.SetActive(false);

			failed.transform.Find("dovod_failed_txt").GetComponent<TextMeshProUGUI>().text = dovod;
			GameObject.Find("hlavicka/Canvas").transform.Find("logicko_btn").gameObject.SetActive(true);
			if (GameObject.Find("Canvas/hviezdicky") != null)
				GameObject.Find("Canvas/hviezdicky").SetActive(false);
			print("failed_prid()");
			failed.gameObject.SetActive(true);
			failed_vybehlo = true;

			eaten_txt.gameObject.SetActive(false);
			LeanTween.delayedCall(1.0f, () =>
			{ });



			// The buttons start at scale 0 and grow to 1.2 over 0.2 s after a 1.4 s delay; the
			// panel slides to x 0 over 0.75 s.
			GameObject buttons = failed.Find("buttons").gameObject;
			LeanTween.scale(buttons, Vector3.zero, 0.0f);
			// The ad call is scheduled only when more than 40 s have passed since the level
			// loaded.
			if (Time.timeSinceLevelLoad > 40)
			{
				LeanTween.delayedCall(1.1f, () =>
				{
					admobdemo.ukaz_reklamu();
				});
			}

			LeanTween.scale(buttons, Vector3.one * 1.2f, 0.2f).setDelay(1.4f);

			LeanTween.moveX(failed, 0, 0.75f);
			ps.zahraj_shot("svih3");
			vypni_ovladanie_dina();
		}
	}






	/// <summary>
	/// Time scale is restored first so the cover fade in spusti_nacitanu_scenu can advance. Volume
	/// is then set to 0 again, so the transition is silent.
	/// </summary>
	public void continue_btn_click()
	{
		spusti_hru();
		AudioListener.volume = 0;
		_menu.scena_po_medziscene = "_menu";
		spusti_nacitanu_scenu();
	}

	public void restart_btn_click()
	{
		spusti_hru();
		AudioListener.volume = 0;
		// Disabled so the dino stops responding during the fade; the active scene name is stored
		// as the one to return to.
		GameObject.Find("trex").GetComponent<dino_controller>().enabled = false;
		_menu.scena_po_medziscene = SceneManager.GetActiveScene().name;
		spusti_nacitanu_scenu();
	}


	public void zahraj_melodiu2()
	{
		if (neparna_levelka())
		{
			ps.zahraj("melodia2_1");
		}
		else
		{
			ps.zahraj("melodia2_2");
		}
	}
	/// <summary>
	/// Levels whose _menu.hrana_levelka is divisible by 3 get melodia3_1, for example 3 or 6; all
	/// others get melodia3_2.
	/// </summary>
	public void zahraj_melodiu3()
	{
		if (_menu.hrana_levelka % 3 == 0)
		{
			ps.zahraj("melodia3_1");
		}
		else
		{
			ps.zahraj("melodia3_2");
		}
	}

	bool neparna_levelka()
	{
		bool neparna = true;
		// Reads the three characters at index 5 to 7 of the scene name. For example, "012" gives
		// 12, which is even, so the result is false. The scene name must be at least 8 characters
		// and those characters must parse as an int.
		int levelcislo = int.Parse(SceneManager.GetActiveScene().name.Substring(5, 3));
		if (levelcislo % 2 != 0)
		{
			neparna = true;
		}
		else
		{
			neparna = false;
		}
		return neparna;

	}




	/// <summary>
	/// Activation is held back, so the load runs in the background until spusti_nacitanu_scenu
	/// allows it. While activation is held, isDone stays false and the loop keeps waiting.
	/// </summary>
	IEnumerator AsynchronousLoad(string scene) // vyuzivaju to failed/well done buttons
	{

		yield return null;

		ao = SceneManager.LoadSceneAsync(scene);
		ao.allowSceneActivation = false;

		while (!ao.isDone)
		{
			yield return null;
		}

	}
	/// <summary>
	/// Fades the cover from 0 to opaque over 0.5 s and only then lets the held scene activate, so
	/// the switch happens behind a black screen.
	/// </summary>
	public void spusti_nacitanu_scenu()
	{
		LeanTween.cancel(zakrytie);
		LeanTween.alpha(zakrytie, 0, 0);
		zakrytie.gameObject.SetActive(true);
		LeanTween.alpha(zakrytie, 1.0f, 0.5f).setOnComplete(() =>
		{
			// If a button is used before the opening fade completes, no load exists yet, so one is
			// started here.
			if (ao == null)
			{
				ao = SceneManager.LoadSceneAsync("_scene_medzi");
			}
			ao.allowSceneActivation = true;
		});

	}


	/// <summary>
	/// Points scored within 1 s of the previous score stack up. For example, +10 followed by +10
	/// half a second later adds 10 and then 20, for a total of 30, and the second popup shows
	/// "+20".
	/// </summary>
	public void pridaj_score(int hodnota, Vector2 poloha, bool visible)
	{
		if (Time.time - cas_posledneho_score < 1f)
		{
			hodnota_serie += hodnota;
		}
		else
		{
			hodnota_serie = hodnota;
		}
		cas_posledneho_score = Time.time;
		score_level += hodnota_serie;
		score_txt.gameObject.SetActive(true);
		score_txt.text = "SCORE: " + score_level;


		if (visible)
		{
			// The popup is a copy of the inactive template, parented under bordel and then
			// activated.
			GameObject score_obj = Instantiate(vzor_skore, poloha, Quaternion.Euler(Vector3.zero));
			score_obj.transform.Find("skore_anim").GetComponent<TextMeshPro>().text = "+" + hodnota_serie;
			score_obj.transform.parent = bordel;
			score_obj.SetActive(true);
		}
	}

	void resetuj_staticke_premenne() // je to ich extra volane pred loadom sceny
	{
		// With 3 car colours, level 7 gives colour 1.
		auto_skript.cislo_farby_auta = _moje.levelka_podla_sceny() % 3; // 3=pocet farieb aut

		nastav_panka_skript.poradove_cislo_panka = -50; // aby ssa najprv nacital dino
		// For level 7 this gives clovek 28 % 18 = 10, policajt 21 % 18 = 3 and robos 21 % 6 = 3.
		nastav_panka_skript.poradove_clovek = (_moje.levelka_podla_sceny() * 4) % 18;
		nastav_panka_skript.poradove_policajt = (_moje.levelka_podla_sceny() * 3) % 18;
		nastav_panka_skript.poradove_robos = (_moje.levelka_podla_sceny() * 3) % 6;

		pocet_eaten = 0;
		pocet_destroyed = 0;
		to_eat = 0;
		to_destroy = 0;
		well_done_skript.pocet_hviezd = 0;
	}

	/// <summary>
	/// Only one textbox is visible at a time; choosing one hides the other.
	/// </summary>
	public void ukaz_textbox(string text, bool pravy, bool ukaz_sipku = true, string zvuk = "")
	{

		GameObject box;
		if (!pravy)
		{
			box = textbox_left;
			textbox_right.SetActive(false);
		}
		else
		{
			box = textbox_right;
			textbox_left.SetActive(false);

		}
		box.SetActive(true);
		RectTransform sipka = box.transform.Find("sipka").GetComponent<RectTransform>();
		// Pending tweens are cancelled so an earlier 3.5 s fade-out cannot hide the new text
		// early.
		LeanTween.cancel(box);
		LeanTween.cancel(sipka);

		box.GetComponent<TextMeshProUGUI>().text = text;
		_moje.tween_alpha_tmpro(box, 1, 0);
		// The arrow is raised only when ukaz_sipku is true; otherwise it keeps its current alpha.
		if (ukaz_sipku)
		{
			LeanTween.alpha(sipka, 1f, 0f);
		}

		LeanTween.scale(box, Vector2.one * 4f, 0f);
		LeanTween.scale(box, Vector2.one, 0.15f);

		// Any non-empty sound name also plays and triggers a shake; "blesk" additionally runs the
		// flash.
		if (zvuk != string.Empty)
		{
			ps.zahraj_shot(zvuk);
			_moje.zatras(0);
		}
		if (zvuk == "blesk")
		{
			ukaz_blesk();
		}

		// After 3.5 s the box and arrow fade out over 1 s; the box stays active at alpha 0.
		LeanTween.delayedCall(box, 3.5f, () =>
		{
			_moje.tween_alpha_tmpro(box, 0, 1);
			LeanTween.alpha(sipka, 0f, 1f);
		});
	}
	public void schovaj_textboxy()
	{
		textbox_right.SetActive(false);
		textbox_left.SetActive(false);
	}

	public void ukaz_blesk()
	{
		_moje.zatras(2);
		ps.zahraj_shot("potlesk1");
		GameObject blesk = GameObject.Find("Canvas").transform.Find("blesk").gameObject;
		float pauza = 0.08f;
		// Toggles at 0, 0.08, … 0.40 s, giving three flashes and ending hidden.
		LeanTween.delayedCall(pauza * 0, () => { blesk.SetActive(true); });
		LeanTween.delayedCall(pauza * 1, () => { blesk.SetActive(false); });
		LeanTween.delayedCall(pauza * 2, () => { blesk.SetActive(true); });
		LeanTween.delayedCall(pauza * 3, () => { blesk.SetActive(false); });
		LeanTween.delayedCall(pauza * 4, () => { blesk.SetActive(true); });
		LeanTween.delayedCall(pauza * 5, () => { blesk.SetActive(false); });
	}
	/// <summary>
	/// Exactly the child named "pozadie0" plus the number is enabled. For example, 2 enables
	/// pozadie02 and every other child is disabled.
	/// </summary>
	public void nastav_pozadie()
	{
		foreach (Transform child in GameObject.Find("pozadie_camera").transform)
		{
			if (child.name == "pozadie0" + pozadie)
			{
				child.gameObject.SetActive(true);
			}
			else
			{
				child.gameObject.SetActive(false);
			}
		}
	}

	public void exituj()
	{
		Application.Quit();
	}
}
