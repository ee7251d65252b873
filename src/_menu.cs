/*
 * Drives the main menu scene. On Start it caches UI objects and fades a covering panel out. After
 * a short delay it begins loading `_scene_medzi` in the background, loads or creates saved
 * progress, fills the score and star totals, and slides in either the main buttons or the level
 * grid. Progress lives in static fields (levelka, typ, pole_hviezdy, pole_score) that uloz_hru and
 * nacitaj_hru copy to and from PlayerPrefs. Starting a level only sets scena_po_medziscene and
 * fades the cover in; when that fade ends, the preloaded scene may activate, so AsynchronousLoad
 * must have assigned ao first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class _menu : MonoBehaviour
{
	private RectTransform aldelio01_btn;

	private PlaySound ps;

	private RectTransform tit1;

	private RectTransform play1;

	private RectTransform options1;

	private RectTransform how1;

	private RectTransform more1;

	private RectTransform zakrytie;

	private RectTransform levelky;

	private RectTransform options_menu;

	private RectTransform options_poz;

	private RectTransform how_menu;

	private RectTransform how_poz;

	private TextMeshProUGUI total_score_txt;

	private TextMeshProUGUI total_stars_txt;

	/// <summary>
	/// Base step in seconds for the staggered menu animation; menu_prid delays the buttons by 0,
	/// 0.24, 0.48 and 0.72 and the title by 0.96.
	/// </summary>
	private float pauza = 0.24f;

	/// <summary>
	/// Set true by uloz_hru and reset to false in Start.
	/// </summary>
	public static bool hra_ulozena = false;

	/// <summary>
	/// When true, Start shows the level grid at once with a zero-length move and skips the main
	/// buttons.
	/// </summary>
	public static bool ukaz_hned_levelky = false;

	public static float zmena_decibelov_sound_fx = -4f;

	public static float zmena_decibelov_music = 0f;

	private List<Transform> pole_lev_btns = new List<Transform>();

	/// <summary>
	/// Scene to activate after the intermediate scene: "level" plus three digits, or "chyba" after
	/// delete_playerprefs.
	/// </summary>
	[HideInInspector]
	public static string scena_po_medziscene;

	public static int hrana_levelka = 0;

	/// <summary>
	/// Highest unlocked level, counted from 1; nastav_levelky enables the buttons with index 0 to
	/// levelka-1.
	/// </summary>
	public static int levelka = 1;

	public static int typ = 1;

	/// <summary>
	/// Counts taps on the hidden trigger; the fifth and later taps open cheat_menu.
	/// </summary>
	private int cheat_clicked;

	private RectTransform cheat_menu;

	private bool options_menu_prislo;

	/// <summary>
	/// True while the level grid is shown; it gates Space in Update and whether options_menu_odid
	/// brings the main buttons back.
	/// </summary>
	private bool levelky_ukazane;

	private GameObject premium_btn2;

	/// <summary>
	/// Handle of the background load started by AsynchronousLoad; activation is held back until
	/// spusti_nacitanu_scenu.
	/// </summary>
	private AsyncOperation ao;

	private static Action iq;

	/// <summary>
	/// One slot per level, 32 in all, holding 0 to 3 stars; nacitaj_hru replaces the array, so
	/// after loading its length follows the saved data.
	/// </summary>
	public static int[] pole_hviezdy = new int[32];

	public static int[] pole_score = new int[32];

	/// <summary>
	/// Writes all four progress values, then calls PlayerPrefs.Save so they reach disk immediately.
	/// </summary>
	public static void uloz_hru()
	{
		PlayerPrefs.SetInt("riorex_levelka", levelka);
		PlayerPrefs.SetInt("riorex_typ", typ);
		PlayerPrefsX.SetIntArray("riorex_pole_hviezdy", pole_hviezdy);
		PlayerPrefsX.SetIntArray("riorex_pole_score", pole_score);
		PlayerPrefs.Save();
		print("hra ulozena.............");
		hra_ulozena = true;
	}

	/// <summary>
	/// Reads with no fallback values, so a missing int key yields PlayerPrefs' default of 0.
	/// </summary>
	public static void nacitaj_hru()
	{
		levelka = PlayerPrefs.GetInt("riorex_levelka");
		typ = PlayerPrefs.GetInt("riorex_typ");
		pole_hviezdy = PlayerPrefsX.GetIntArray("riorex_pole_hviezdy");
		pole_score = PlayerPrefsX.GetIntArray("riorex_pole_score");
		print("hra nacitana.............");
	}

	/// <summary>
	/// Sums every slot; an empty array gives 0.
	/// </summary>
	public static int total_score()
	{
		int sucet = 0;
		foreach (int skore in pole_score)
		{
			sucet += skore;
		}
		return sucet;
	}

	public static int total_stars()
	{
		int sucet = 0;
		foreach (int hviezdy in pole_hviezdy)
		{
			sucet += hviezdy;
		}
		return sucet;
	}

	/// <summary>
	/// On first run the key is absent, so the static defaults (level 1, type 1, 32 zeros) are saved
	/// first and the load that follows returns them.
	/// </summary>
	public void prve_nacitanie()
	{
		if (!PlayerPrefs.HasKey("riorex_levelka"))
		{
			uloz_hru();
			nacitaj_hru();
		}
		else
		{
			nacitaj_hru();
		}
	}

	/// <summary>
	/// Wipes every PlayerPrefs key, then fades into the preloaded scene.
	/// </summary>
	public void delete_playerprefs()
	{
		PlayerPrefs.DeleteAll();
		print("!!!POZOR!!!!   - mazem PlayerPrefs");
		scena_po_medziscene = "chyba";
		spusti_nacitanu_scenu();
	}

	private void Start()
	{
		// Every lookup goes by name or hierarchy path; an object that is missing or renamed makes
		// Find return null and throws here.
		aldelio01_btn = GameObject.Find("Canvas/logicko_btn").transform.Find("aldelio01_btn").GetComponent<RectTransform>();
		hra_ulozena = false;
		ps = GameObject.Find("Canvas/gramec").GetComponent<PlaySound>();
		tit1 = GameObject.Find("titulok").GetComponent<RectTransform>();
		play1 = GameObject.Find("play_btn").GetComponent<RectTransform>();
		options1 = GameObject.Find("options_btn").GetComponent<RectTransform>();
		how1 = GameObject.Find("how_btn").GetComponent<RectTransform>();
		more1 = GameObject.Find("more_btn").GetComponent<RectTransform>();
		options_menu = GameObject.Find("options_menu").GetComponent<RectTransform>();
		options_poz = GameObject.Find("options_pozadie").GetComponent<RectTransform>();
		how_menu = GameObject.Find("how_menu").GetComponent<RectTransform>();
		how_poz = GameObject.Find("how_pozadie").GetComponent<RectTransform>();
		levelky = GameObject.Find("Canvas/levelky").GetComponent<RectTransform>();
		cheat_menu = GameObject.Find("Canvas/cheat_menu").GetComponent<RectTransform>();
		total_score_txt = GameObject.Find("levelky/total_score").GetComponent<TextMeshProUGUI>();
		total_stars_txt = GameObject.Find("levelky/total_stars").GetComponent<TextMeshProUGUI>();
		premium_btn2 = GameObject.Find("Canvas/levelky/premium_btn2").gameObject;
		zakrytie = GameObject.Find("Canvas_zakrytie").transform.Find("zakrytie").GetComponent<RectTransform>();
		// The cover is turned on and made fully opaque at once, fades to transparent over 2 s
		// after 0.2 s, then is deactivated.
		zakrytie.gameObject.SetActive(true);
		LeanTween.alpha(zakrytie, 1f, 0f);
		LeanTween.alpha(zakrytie, 0f, 2f).setDelay(0.2f).setOnComplete(() =>
		{
			zakrytie.gameObject.SetActive(false);
		});
		LeanTween.delayedCall(0.1f, () =>
		{
			StartCoroutine(AsynchronousLoad("_scene_medzi"));
			prve_nacitanie();
			total_score_txt.text = "TOTAL SCORE\n" + total_score();
			total_stars_txt.text = "<size=28><sprite=7></size>" + total_stars();
			if (!ukaz_hned_levelky)
			{
				menu_prid();
				// Music starts 1.44 s later (pauza × 6), after the last slide-in at 0.96 s has
				// finished.
				LeanTween.delayedCall(pauza * 6f, () =>
				{
					ps.zahraj("xmelodia1");
				});
			}
			else
			{
				levelky_prid();
				ps.zahraj("xmelodia1");
			}
		});
		// Collects the level buttons: children whose names start with "lev", except the container
		// itself. Hierarchy order is the level order that nastav_levelky relies on.
		foreach (Transform child in GameObject.Find("levs/lev_btns").GetComponentsInChildren<RectTransform>())
		{
			if (child.name.IndexOf("lev") == 0 && child.name != "lev_btns")
			{
				pole_lev_btns.Add(child);
			}
		}
	}

	private void Update()
	{
		// Escape or P toggles the options panel; Space starts the current level only while the
		// grid is up.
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
		if (Input.GetKeyDown(KeyCode.Space) && levelky_ukazane)
		{
			space_btn_goto_level();
		}
	}

	/// <summary>
	/// Slides the four buttons to x = 60 one after another with sound effects. At 0.96 s it sets
	/// the shake duration on both background sprites.
	/// </summary>
	public void menu_prid()
	{
		float poloha_x = 60f;
		LeanTween.moveX(play1, poloha_x, pauza).setEase(LeanTweenType.easeInQuad).setDelay(0f);
		LeanTween.moveX(options1, poloha_x, pauza).setEase(LeanTweenType.easeInQuad).setDelay(pauza * 1f);
		LeanTween.moveX(how1, poloha_x, pauza).setEase(LeanTweenType.easeInQuad).setDelay(pauza * 2f);
		LeanTween.moveX(more1, poloha_x, pauza).setEase(LeanTweenType.easeInQuad).setDelay(pauza * 3f);
		LeanTween.moveY(tit1, -212f, pauza).setEase(LeanTweenType.easeInQuad).setDelay(pauza * 4f);
		LeanTween.delayedCall(pauza * 0.1f, rachot);
		LeanTween.delayedCall(pauza * 1f, rachot);
		LeanTween.delayedCall(pauza * 2f, rachot);
		LeanTween.delayedCall(pauza * 3f, rachot2);
		LeanTween.delayedCall(pauza * 4f, () =>
		{
			GameObject.Find("pozadie_menu/pozadie").GetComponent<nastav_sprite_do_kamery>().trvanie_zemetrasenia = 0.35f;
			GameObject.Find("pozadie_menu/pozadie/rex_menu").GetComponent<nastav_sprite_do_kamery>().trvanie_zemetrasenia = 0.35f;
		});
	}

	/// <summary>
	/// Same targets as menu_prid but without sounds, and with delays scaled by 0.2: 0, 0.048,
	/// 0.096, 0.144 and 0.192 s.
	/// </summary>
	public void menu_prid_potichu()
	{
		float poloha_x = 60f;
		LeanTween.moveX(play1, poloha_x, pauza).setEase(LeanTweenType.easeInQuad).setDelay(0f);
		LeanTween.moveX(options1, poloha_x, pauza).setEase(LeanTweenType.easeInQuad).setDelay(pauza * 1f * 0.2f);
		LeanTween.moveX(how1, poloha_x, pauza).setEase(LeanTweenType.easeInQuad).setDelay(pauza * 2f * 0.2f);
		LeanTween.moveX(more1, poloha_x, pauza).setEase(LeanTweenType.easeInQuad).setDelay(pauza * 3f * 0.2f);
		LeanTween.moveY(tit1, -212f, pauza).setEase(LeanTweenType.easeInQuad).setDelay(pauza * 4f * 0.2f);
	}

	/// <summary>
	/// Moves the buttons off to x = -500 in 0.05 s steps and raises the title to y = 66.
	/// </summary>
	public void menu_odid()
	{
		float trvanie = 0.05f;
		LeanTween.moveX(play1, -500f, trvanie).setEase(LeanTweenType.easeInQuad).setDelay(0f);
		LeanTween.moveX(options1, -500f, trvanie).setEase(LeanTweenType.easeInQuad).setDelay(trvanie * 1f);
		LeanTween.moveX(how1, -500f, trvanie).setEase(LeanTweenType.easeInQuad).setDelay(trvanie * 2f);
		LeanTween.moveX(more1, -500f, trvanie).setEase(LeanTweenType.easeInQuad).setDelay(trvanie * 3f);
		LeanTween.moveY(tit1, 66f, trvanie).setEase(LeanTweenType.easeInQuad).setDelay(trvanie * 4f);
	}

	public void menu_odid_potichu()
	{
		float trvanie = 0.05f;
		LeanTween.moveX(play1, -500f, trvanie).setEase(LeanTweenType.easeInQuad).setDelay(0f);
		LeanTween.moveX(options1, -500f, trvanie).setEase(LeanTweenType.easeInQuad).setDelay(trvanie * 1f);
		LeanTween.moveX(how1, -500f, trvanie).setEase(LeanTweenType.easeInQuad).setDelay(trvanie * 2f);
		LeanTween.moveX(more1, -500f, trvanie).setEase(LeanTweenType.easeInQuad).setDelay(trvanie * 3f);
	}

	/// <summary>
	/// The dim background is reset to alpha 0, then fades to 0.5 after 0.4 s while the panel slides
	/// in.
	/// </summary>
	public void options_menu_prid()
	{
		menu_odid_potichu();
		options_menu_prislo = true;
		LeanTween.alpha(options_poz, 0f, 0f);
		LeanTween.alpha(options_poz, 0.5f, 0.5f).setDelay(0.4f);
		LeanTween.moveX(options_menu, 0f, 0.25f).setEase(LeanTweenType.linear).setDelay(0f);
	}

	public void options_menu_odid()
	{
		if (!levelky_ukazane)
		{
			menu_prid_potichu();
		}
		options_menu_prislo = false;
		LeanTween.moveX(options_menu, -1600f, 0.25f).setEase(LeanTweenType.easeInQuad).setDelay(0f);
	}

	public void how_menu_prid()
	{
		menu_odid_potichu();
		LeanTween.alpha(how_poz, 0f, 0f);
		LeanTween.alpha(how_poz, 0.5f, 0.35f).setDelay(0.4f);
		LeanTween.moveX(how_menu, 0f, 0.35f).setEase(LeanTweenType.linear).setDelay(0f);
	}

	public void how_menu_odid()
	{
		menu_prid_potichu();
		LeanTween.moveX(how_menu, -3200f, 0.25f).setEase(LeanTweenType.easeInQuad).setDelay(0f);
	}

	public void levelky_prid()
	{
		levelky_ukazane = true;
		nastav_levelky();
		if (!ukaz_hned_levelky)
		{
			LeanTween.moveY(levelky, 0f, 0.35f).setEase(LeanTweenType.easeInQuad).setDelay(0f);
			return;
		}
		LeanTween.moveY(levelky, 0f, 0f);
	}

	public void levelky_odid()
	{
		levelky_ukazane = false;
		LeanTween.moveY(levelky, 1200f, 0.25f).setEase(LeanTweenType.easeInQuad).setDelay(0f);
	}

	/// <summary>
	/// admobdemo.ukaz_reklamu is called once levelka is above 1. The grid arrives after 0.45 s,
	/// once menu_odid's last move (0.2 s delay plus 0.05 s) has finished.
	/// </summary>
	public void play_btn_click()
	{
		if (levelka > 1)
		{
			admobdemo.ukaz_reklamu();
		}
		menu_odid();
		LeanTween.delayedCall(0.45f, () =>
		{
			levelky_prid();
		});
	}

	public void back_btn_click()
	{
		levelky_odid();
		menu_prid();
	}

	/// <summary>
	/// Button names carry a three-digit number at characters 3 to 5, e.g. "lev007" gives
	/// hrana_levelka 7 and scene "level007"; a shorter name throws.
	/// </summary>
	public void lev_btn_click(GameObject go)
	{
		hrana_levelka = int.Parse(go.name.Substring(3, 3));
		print("kliknuty_button: " + hrana_levelka);
		scena_po_medziscene = "level" + go.name.Substring(3, 3);
		print("scena_po_medziscene: " + scena_po_medziscene);
		spusti_nacitanu_scenu();
	}

	/// <summary>
	/// Left-pads the number to three digits, e.g. 7 becomes "007"; longer numbers stay unchanged.
	/// </summary>
	public void space_btn_goto_level()
	{
		hrana_levelka = levelka;
		string cislo = levelka.ToString();
		while (cislo.Length < 3)
		{
			cislo = "0" + cislo;
		}
		scena_po_medziscene = "level" + cislo;
		print("scena_po_medziscene: " + scena_po_medziscene);
		spusti_nacitanu_scenu();
	}

	public void nastav_levelky()
	{
		ScrollSnapRect levs = GameObject.Find("Canvas/levelky/levs").GetComponent<ScrollSnapRect>();
		// The division is integer before CeilToInt, so four levels make a page: levelka 4 gives
		// 3/4 = 0, page 0; levelka 6 gives 5/4 = 1, page 1.
		int page = Mathf.CeilToInt((levelka - 1) / 4);
		levs.SetPage(page);
		levs.nastav_sipky();
		int index_levelky = 0;
		// Buttons past levelka-1 are disabled. Unlocked ones hide the lock and any star above the
		// stored count, e.g. 2 stars hides only hviezda03.
		foreach (Transform lev_btn in pole_lev_btns)
		{
			if (index_levelky > levelka - 1)
			{
				lev_btn.Find("hviezdy").gameObject.SetActive(false);
				lev_btn.GetComponent<Button>().interactable = false;
				lev_btn.GetComponent<zmen_kurzor>().aktivovane = false;
			}
			else
			{
				lev_btn.GetComponent<Button>().interactable = true;
				lev_btn.GetComponent<zmen_kurzor>().aktivovane = true;
				lev_btn.Find("hviezdy").gameObject.SetActive(true);
				lev_btn.Find("zamok").gameObject.SetActive(false);
				if (pole_hviezdy[index_levelky] < 3)
				{
					lev_btn.Find("hviezdy/hviezda03").gameObject.SetActive(false);
				}
				if (pole_hviezdy[index_levelky] < 2)
				{
					lev_btn.Find("hviezdy/hviezda02").gameObject.SetActive(false);
				}
				if (pole_hviezdy[index_levelky] < 1)
				{
					lev_btn.Find("hviezdy/hviezda01").gameObject.SetActive(false);
				}
			}
			index_levelky++;
		}
		singleton.log("PlayerPrefs.HasKey('no_ads')   " + PlayerPrefs.HasKey("no_ads"));
		// With the no_ads key present, the premium button and every active "only_btn" under the
		// grid are hidden.
		if (PlayerPrefs.HasKey("no_ads"))
		{
			premium_btn2.SetActive(false);
			Transform[] componentsInChildren = levelky.transform.GetComponentsInChildren<Transform>(false);
			foreach (Transform transform in componentsInChildren)
			{
				if (transform.name == "only_btn")
				{
					transform.gameObject.SetActive(false);
				}
			}
		}
		// Without no_ads, buttons from the thirteenth on (index above 11) are disabled whatever
		// the progress.
		int num2 = 0;
		if (PlayerPrefs.HasKey("no_ads"))
		{
			return;
		}
		foreach (Transform pole_lev_btn2 in pole_lev_btns)
		{
			if (num2 > 11)
			{
				pole_lev_btn2.Find("hviezdy").gameObject.SetActive(false);
				pole_lev_btn2.GetComponent<Button>().interactable = false;
				pole_lev_btn2.GetComponent<zmen_kurzor>().aktivovane = false;
			}
			num2++;
		}
	}

	private void rachot()
	{
		ps.zahraj_shot("svih3");
	}

	private void rachot2()
	{
		ps.zahraj_shot("vybuch_big");
	}

	/// <summary>
	/// Waits one frame, then loads with activation off. Unity keeps such a load short of done until
	/// allowSceneActivation turns true, so the loop runs until spusti_nacitanu_scenu.
	/// </summary>
	private IEnumerator AsynchronousLoad(string scene)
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
	/// Fades the cover in over 0.5 s; only once it is opaque is the preloaded scene allowed to
	/// activate.
	/// </summary>
	public void spusti_nacitanu_scenu()
	{
		LeanTween.alpha(zakrytie, 0f, 0f);
		zakrytie.gameObject.SetActive(true);
		LeanTween.alpha(zakrytie, 1f, 0.5f).setOnComplete(() =>
		{
			ao.allowSceneActivation = true;
		});
	}

	public void cheat_click()
	{
		cheat_clicked++;
		if (cheat_clicked > 4)
		{
			cheat_menu_prid();
		}
	}

	public void cheat_menu_prid()
	{
		LeanTween.moveX(cheat_menu, 0f, 0.25f).setEase(LeanTweenType.linear).setDelay(0f);
	}

	public void cheat_menu_odid()
	{
		LeanTween.moveX(cheat_menu, -1600f, 0.25f).setEase(LeanTweenType.easeInQuad).setDelay(0f);
	}

	/// <summary>
	/// Sets levelka to 13, saves it, and reloads the active scene so Start rebuilds the grid from
	/// the new value.
	/// </summary>
	public void unlock_all_levels()
	{
		levelka = 13;
		print("levelka = 32;");
		uloz_hru();
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

	/// <summary>
	/// Silences all audio through AudioListener.volume and stops time by setting timeScale to 0.
	/// </summary>
	private void muteMusic()
	{
		AudioListener.volume = 0f;
		Time.timeScale = 0f;
		Debug.Log("Muting music");
	}

	/// <summary>
	/// Restores full volume and sets timeScale to 1.8.
	/// </summary>
	private void unMuteMusic()
	{
		AudioListener.volume = 1f;
		Time.timeScale = 1.8f;
		Debug.Log("Unmuting music");
	}

	/// <summary>
	/// Needs a main camera carrying Awesome2DCamera; the shake's length and strength go straight
	/// into its fields.
	/// </summary>
	public static void zemetrasenie(float trvanie, float sila)
	{
		Camera.main.GetComponent<Awesome2DCamera>().shakeDuration = trvanie;
		Camera.main.GetComponent<Awesome2DCamera>().shakeAmount = sila;
	}

	public void exituj()
	{
		Application.Quit();
	}
}
