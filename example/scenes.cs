// The host's part for the menu: builders for the scenes "_menu" and "_scene_medzi" that make just the
// objects the scripts look up (the real scenes are Unity files, not written here), wired as the
// scenes' inspector wires them.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public static class scenes
{
	/// <summary>
	/// One mixer object is handed to player_prefs on the camera and to both toggles of the options
	/// menu, so all three work on the same instance.
	/// </summary>
	public static readonly AudioMixer mixer = new AudioMixer { name = "master" };
	public static readonly string[] menu_sounds = { "xmelodia1", "svih3", "vybuch_big", "button_over", "button_click" };

	/// <summary>Registers the menu and the loading scene with the host.</summary>
	public static void register()
	{
		// register calls neither builder; each is passed as a method group, paired with its scene
		// name, for the host to run.
		Host.scene("_menu", menu);
		Host.scene("_scene_medzi", medzi);
	}

	public static GameObject camera()
	{
		GameObject cam = Host.make("Main Camera", typeof(Camera), typeof(AudioListener));
		// Tagged "MainCamera" because Unity's Camera.main finds its camera by that tag.
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		return cam;
	}

	/// <summary>A gramec: a PlaySound with one AudioSource child a sound.</summary>
	public static GameObject gramec(string path, params string[] sounds)
	{
		GameObject g = Host.make(path, typeof(PlaySound));
		foreach (string s in sounds)
		{
			// Each sound becomes a child under path by its name, e.g.
			// "Canvas/gramec/button_click", holding a 1 s clip with that same name.
			AudioSource a = Host.make(path + "/" + s, typeof(AudioSource)).GetComponent<AudioSource>();
			a.clip = new AudioClip { name = s, length = 1f };
			// Looping follows the name: of menu_sounds only "xmelodia1" contains "melodia", so
			// only that source loops and the other four stop once their 1 s clip has passed.
			a.loop = s.Contains("melodia");
		}
		return g;
	}

	static RectTransform ui(string path, float x = 0, float y = 0, params Type[] components)
	{
		// x and y go to anchoredPosition; with no component types the object is a bare container
		// such as Canvas/titulok or Canvas/levelky.
		var r = Host.make(path, components).GetComponent<RectTransform>();
		r.anchoredPosition = new Vector2(x, y);
		return r;
	}

	static RectTransform button(string path, float x, float y, Action on_click)
	{
		RectTransform r = ui(path, x, y, typeof(Image), typeof(Button), typeof(moj_btn_skript));
		// AddListener takes a UnityAction, and an Action does not convert to one, so the lambda
		// wraps on_click; this also lets closures such as () => snap.posun(-1) serve as handlers.
		r.GetComponent<Button>().onClick.AddListener(() => on_click());
		return r;
	}

	public static void menu()
	{
		GameObject cam = camera();
		cam.AddComponent<set_cursor>().kurzor_ruka = new Texture2D(32, 32) { name = "ruka" };
		cam.AddComponent<player_prefs>().masterMixer = mixer;
		// The only allowed domain is "riorex.example"; the page address itself comes from
		// RIOREX_PAGE_URL in Program.
		Host.make("site_lock", typeof(site_lock_skript)).GetComponent<site_lock_skript>().povolene_domeny.Add("riorex.example");

		GameObject pozadie = Host.make("pozadie_menu/pozadie", typeof(SpriteRenderer), typeof(nastav_sprite_do_kamery));
		pozadie.GetComponent<SpriteRenderer>().sprite = new Sprite();
		GameObject rex = Host.make("pozadie_menu/pozadie/rex_menu", typeof(SpriteRenderer), typeof(nastav_sprite_do_kamery));
		rex.GetComponent<SpriteRenderer>().sprite = new Sprite();
		// Only rex turns nastav_na_celu_kameru off; pozadie keeps the component's default.
		rex.GetComponent<nastav_sprite_do_kamery>().nastav_na_celu_kameru = false;

		Host.make("Canvas", typeof(Canvas));
		Host.make("Canvas_zakrytie", typeof(Canvas));
		// The cover image is made and then deactivated, so the scene starts with it hidden.
		ui("Canvas_zakrytie/zakrytie", 0, 0, typeof(Image)).gameObject.SetActive(false);
		gramec("Canvas/gramec", menu_sounds);
		_menu m = Host.make("Canvas/menu", typeof(_menu)).GetComponent<_menu>();

		GameObject logos = Host.make("Canvas/logicko_btn", typeof(nastav_logo), typeof(nastav_logo2));
		ui("Canvas/logicko_btn/norronor01_btn", 0, 0, typeof(Image), typeof(goto_link));
		ui("Canvas/logicko_btn/aldelio01_btn", 0, 0, typeof(Image), typeof(goto_link2));
		ui("Canvas/logicko_btn/google01_btn", 0, 0, typeof(Image), typeof(goto_link2));

		ui("Canvas/titulok", 0, 66);
		button("Canvas/play_btn", -500, 0, m.play_btn_click);
		button("Canvas/options_btn", -500, -100, m.options_menu_prid);
		button("Canvas/how_btn", -500, -200, m.how_menu_prid);
		button("Canvas/more_btn", -500, -300, m.cheat_click);
		// options_menu and cheat_menu both start at x -1600 and how_menu at -3200, left of the
		// main buttons at x -500.
		ui("Canvas/options_menu", -1600, 0);
		ui("Canvas/options_menu/options_pozadie", 0, 0, typeof(Image));
		foreach (string t in new[] { "music_btn", "sound_fx_btn" })
		{
			RectTransform r = ui("Canvas/options_menu/" + t, 0, 0, typeof(Image), typeof(Button), typeof(prepni_button));
			prepni_button p = r.GetComponent<prepni_button>();
			p.masterMixer = mixer;
			p.myFirstImage = new Sprite { name = "zapnute" };
			p.mySecondImage = new Sprite { name = "vypnute" };
			// prepni is attached as a method group, which converts to UnityAction directly, so no
			// wrapper as in button is needed; each toggle gets its own prepni_button with the
			// shared mixer and the sprites "zapnute" and "vypnute".
			r.GetComponent<Button>().onClick.AddListener(p.prepni);
		}
		ui("Canvas/how_menu", -3200, 0);
		ui("Canvas/how_menu/how_pozadie", 0, 0, typeof(Image));
		button("Canvas/options_menu/back_btn", 0, 0, m.options_menu_odid);
		button("Canvas/how_menu/back_btn", 0, 0, m.how_menu_odid);
		ui("Canvas/cheat_menu", -1600, 0);
		button("Canvas/cheat_menu/unlock_btn", 0, 0, m.unlock_all_levels);
		button("Canvas/cheat_menu/delete_btn", 0, 0, m.delete_playerprefs);

		ui("Canvas/levelky", 0, 1200);
		ui("Canvas/levelky/total_score", 0, 0, typeof(TextMeshProUGUI));
		ui("Canvas/levelky/total_stars", 0, 0, typeof(TextMeshProUGUI));
		ui("Canvas/levelky/premium_btn2", 0, 0, typeof(Image));
		ScrollSnapRect snap = ui("Canvas/levelky/levs", 0, 0, typeof(ScrollSnapRect)).GetComponent<ScrollSnapRect>();
		snap.obsah = ui("Canvas/levelky/levs/lev_btns");
		snap.sipka_vlavo = button("Canvas/levelky/levs/sipka_vlavo", 0, 0, () => snap.posun(-1)).gameObject;
		snap.sipka_vpravo = button("Canvas/levelky/levs/sipka_vpravo", 0, 0, () => snap.posun(1)).gameObject;
		// Makes 32 level buttons, four per page: (n - 1) / 4 is integer division, so lev001 to
		// lev004 go to strana0, lev005 to strana1 and lev032 to strana7, eight pages in all.
		for (int n = 1; n <= 32; n++)
		{
			string strana = "Canvas/levelky/levs/lev_btns/strana" + (n - 1) / 4;
			ui(strana);
			// ToString("000") pads to three digits, so n 7 gives "lev007".
			string meno = "lev" + n.ToString("000");
			RectTransform b = ui(strana + "/" + meno, 0, 0, typeof(Image), typeof(Button), typeof(zmen_kurzor));
			// b is declared inside the loop body, so each lambda captures its own button and
			// passes that object to lev_btn_click.
			b.GetComponent<Button>().onClick.AddListener(() => m.lev_btn_click(b.gameObject));
			ui(strana + "/" + meno + "/zamok");
			// Every button gets a zamok child and stars hviezda01 to hviezda03 under hviezdy;
			// buttons past 12, from lev013 on, also get only_btn.
			for (int h = 1; h <= 3; h++) ui(strana + "/" + meno + "/hviezdy/hviezda0" + h);
			if (n > 12) ui(strana + "/" + meno + "/only_btn");
		}
	}

	public static void medzi()
	{
		camera();
		Host.make("Canvas", typeof(Canvas));
		// The loading bar's fill starts at 0.
		ui("Canvas/bar", 0, 0, typeof(Image)).GetComponent<Image>().fillAmount = 0f;
		Host.make("preloader", typeof(preloader_skript));
	}
}
