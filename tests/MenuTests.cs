// Menu, level select, progress, sound settings, loading screen, logos.
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// xUnit makes a new instance for every test, so this runs before each one and no state carries
	/// over between tests.
	/// </summary>
	public MenuTests() { hra.nova(); scenes.register(); }

	static GameObject find(string path) => GameObject.Find(path);
	static AudioSource zvuk(string meno) => find("Canvas/gramec/" + meno).GetComponent<AudioSource>();
	/// <summary>
	/// A level counts as open only when the button is interactable and its cursor script is active;
	/// either one alone fails the check.
	/// </summary>
	static bool otvorena(string lev) => find(lev).GetComponent<Button>().interactable && find(lev).GetComponent<zmen_kurzor>().aktivovane;
	/// <summary>
	/// A level without a "hviezdy" child counts as 0 stars instead of throwing.
	/// </summary>
	static int hviezdy(string lev) => find(lev + "/hviezdy")?.transform.Cast<Transform>().Count(t => t.gameObject.activeSelf) ?? 0;
	static string scena => SceneManager.GetActiveScene().name;
	static float mixer(string k) { scenes.mixer.GetFloat(k, out float v); return v; }
	/// <summary>
	/// Fresh zeroed arrays of 32, the same length the first-run test expects after loading.
	/// </summary>
	static void bez_postupu() { _menu.pole_score = new int[32]; _menu.pole_hviezdy = new int[32]; }
	/// <summary>
	/// The pointer exit releases the hand cursor, so later checks of Cursor.current start from
	/// null. The extra second lets the level list slide in.
	/// </summary>
	static void play() { Host.click(find("play_btn")); Host.pointer(find("play_btn"), "exit"); Host.seconds(1f); }

	[Fact]
	public void menu_loads_progress_shows_totals_and_slides_buttons_in()
	{
		bez_postupu();
		_menu.pole_score[0] = 1200; _menu.pole_hviezdy[0] = 2; _menu.pole_hviezdy[1] = 3;
		_menu.uloz_hru();
		// Cleared after saving, so the totals below can only come from what the menu loads back.
		bez_postupu();

		Host.load("_menu");
		Transform pozadie = find("pozadie_menu/pozadie").transform;
		// The rest position is 5 units in front of the camera.
		Vector3 kludne = Camera.main.transform.position + Vector3.forward * 5;
		// the title lands: the background (with the rex) shakes a while, then rests
		Assert.True(Host.until(() => pozadie.GetComponent<nastav_sprite_do_kamery>().trvanie_zemetrasenia > 0, 3f));
		// One frame so the shake has moved the background away from rest.
		Host.frames(1);
		Assert.NotEqual(kludne, pozadie.position);
		Host.seconds(2f);
		Assert.Equal(kludne, pozadie.position);

		Assert.Equal("TOTAL SCORE\n1200", find("levelky/total_score").GetComponent<TextMeshProUGUI>().text);
		// Stars 2 + 3 = 5 across the first two levels.
		Assert.EndsWith(">5", find("levelky/total_stars").GetComponent<TextMeshProUGUI>().text);
		foreach (string b in new[] { "play_btn", "options_btn", "how_btn", "more_btn" }) Assert.Equal(60f, hra.pos(b).x);
		Assert.Equal(-212f, hra.pos("titulok").y);
		Assert.Equal((3, 1), (zvuk("svih3").plays, zvuk("vybuch_big").plays));
		Assert.Null(find("Canvas_zakrytie/zakrytie"));
		Assert.True(zvuk("xmelodia1").isPlaying);

		// options in and out by Esc and P, and out by its back button
		Host.tap(KeyCode.Escape); Host.seconds(0.5f);
		Assert.Equal(0f, hra.pos("options_menu").x);
		Host.tap(KeyCode.P); Host.seconds(0.5f);
		Assert.Equal(-1600f, hra.pos("options_menu").x);
		// P opens it again, so the back button has something to close.
		Host.tap(KeyCode.P); Host.seconds(0.5f);
		Host.click(find("options_menu/back_btn")); Host.seconds(0.5f);
		Assert.Equal(-1600f, hra.pos("options_menu").x);

		// how-to: hover sounds and shows the hand, click brings it in
		GameObject how = find("how_btn");
		// Counts are read first, so only the rise from this hover and click is checked.
		int over = zvuk("button_over").plays, klik = zvuk("button_click").plays;
		Host.pointer(how, "enter");
		Assert.Equal("ruka", Cursor.current.name);
		Host.pointer(how, "click"); Host.seconds(0.5f);
		Assert.Equal((over + 1, klik + 1), (zvuk("button_over").plays, zvuk("button_click").plays));
		Assert.Equal(0f, hra.pos("how_menu").x);
		Host.pointer(how, "exit");
		Assert.Null(Cursor.current);
		Host.click(find("how_menu/back_btn")); Host.seconds(0.5f);
		Assert.Equal(-3200f, hra.pos("how_menu").x);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void play_shows_the_reached_page_and_a_level_button_loads_it_through_the_loading_scene()
	{
		_menu.levelka = 5;
		bez_postupu();
		_menu.pole_hviezdy[0] = 3; _menu.pole_hviezdy[1] = 1;
		_menu.uloz_hru();
		Host.load("_menu"); Host.seconds(3f);

		Host.tap(KeyCode.Space);   // the level list is not shown yet: nothing happens
		Assert.Null(_menu.scena_po_medziscene);
		play();
		// One request, because level 5 is reached; the first-run test shows none at level 1.
		Assert.Equal(1, admobdemo.requests);
		Assert.Equal(0f, hra.pos("Canvas/levelky").y);
		ScrollSnapRect snap = find("levs").GetComponent<ScrollSnapRect>();
		// Four levels a page: level 5 is on page (5 - 1) / 4 = 1 with the strip at -1280, and
		// level 20 on page 4.
		Assert.Equal((1, -1280f), (snap.strana, hra.pos("levs/lev_btns").x));
		Assert.True(snap.sipka_vlavo.activeSelf && snap.sipka_vpravo.activeSelf);
		// Saved stars at indexes 0 and 1 show on lev001 and lev002.
		Assert.Equal(new[] { 3, 1, 0, 0, 0 }, new[] { "lev001", "lev002", "lev003", "lev004", "lev005" }.Select(hviezdy));
		Assert.Equal((true, false), (otvorena("lev005"), otvorena("lev006")));
		Host.click(find("lev006")); // locked: no hand over it, a click does nothing
		Assert.Null(Cursor.current);
		Assert.Null(_menu.scena_po_medziscene);

		Host.click(find("sipka_vlavo"));   // the page before: levels 1-4
		Assert.Equal((0, 0f, false, true), (snap.strana, hra.pos("levs/lev_btns").x, snap.sipka_vlavo.activeSelf, snap.sipka_vpravo.activeSelf));
		Host.click(find("lev002"));
		// The scene name pads the level number to three digits.
		Assert.Equal((2, "level002"), (_menu.hrana_levelka, _menu.scena_po_medziscene));
		Host.seconds(0.3f);
		Assert.Equal("_menu", scena);   // still fading out
		Assert.True(Host.until(() => scena == "_scene_medzi", 1f));
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void rules_first_run_save_page_and_arrows_the_12_level_lock_and_space()
	{
		// first run: nothing saved, so level 1 is saved and loaded back
		Host.load("_menu"); Host.seconds(1f);
		Assert.Contains("riorex_levelka", File.ReadAllText(PlayerPrefs.file));
		// The first run leaves level 1 and a star array of 32.
		Assert.Equal((1, 32), (_menu.levelka, _menu.pole_hviezdy.Length));
		play();
		ScrollSnapRect snap = find("levs").GetComponent<ScrollSnapRect>();
		Assert.Equal(0, admobdemo.requests);   // no ad before level 2
		Assert.Equal((0, false), (snap.strana, snap.sipka_vlavo.activeSelf));
		Assert.Equal((true, false), (otvorena("lev001"), otvorena("lev002")));

		// level 20 reached without the purchase: past 12 stays locked, premium shows
		_menu.levelka = 20; _menu.uloz_hru();
		Host.load("_menu"); Host.seconds(1f); play();
		// The page still follows the reached level, even though only 12 are open.
		Assert.Equal(4, find("levs").GetComponent<ScrollSnapRect>().strana);
		Assert.Equal((true, false), (otvorena("lev012"), otvorena("lev013")));
		Assert.True(find("levelky/premium_btn2").activeSelf);
		Assert.NotNull(find("lev013/only_btn"));

		// with the purchase (set only by this test) reached levels open, premium hides
		PlayerPrefs.SetInt("no_ads", 1);
		Host.load("_menu"); Host.seconds(1f); play();
		Assert.Equal((true, false), (otvorena("lev020"), otvorena("lev021")));
		Assert.Null(find("levelky/premium_btn2"));
		Assert.Null(find("only_btn"));

		// Space goes to the reached level
		Host.tap(KeyCode.Space);
		Assert.Equal((20, "level020"), (_menu.hrana_levelka, _menu.scena_po_medziscene));
		Assert.True(Host.until(() => scena == "_scene_medzi", 1f));
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void progress_comes_back_in_a_new_run_cheats_unlock_and_delete()
	{
		_menu.levelka = 7; _menu.typ = 2;
		bez_postupu();
		_menu.pole_score[5] = 900; _menu.pole_hviezdy[5] = 2;
		_menu.uloz_hru();
		// a new run: only the PlayerPrefs file is kept
		Host.reset(); scenes.register();
		// Memory is set away from the saved values, so the check below proves they were loaded.
		_menu.levelka = 1; _menu.typ = 1; bez_postupu();
		Host.load("_menu"); Host.seconds(1f);
		Assert.Equal((7, 2, 2), (_menu.levelka, _menu.typ, _menu.pole_hviezdy[5]));
		Assert.Equal("TOTAL SCORE\n900", find("levelky/total_score").GetComponent<TextMeshProUGUI>().text);

		// five clicks on "more" bring the cheat menu in
		for (int i = 0; i < 4; i++) Host.click(find("more_btn"));
		Host.seconds(0.5f);
		Assert.Equal(-1600f, hra.pos("cheat_menu").x);
		Host.click(find("more_btn")); Host.seconds(0.5f);
		Assert.Equal(0f, hra.pos("cheat_menu").x);

		// unlock saves level 13 and reloads the menu
		Host.click(find("cheat_menu/unlock_btn")); Host.seconds(1f);
		// Two loads: the one above and the reload after the unlock.
		Assert.Equal(2, Host.log.Count(l => l == "scene loaded: _menu"));
		Assert.Equal((13, 13), (PlayerPrefs.GetInt("riorex_levelka"), _menu.levelka));

		// delete clears every saved value
		for (int i = 0; i < 5; i++) Host.click(find("more_btn"));
		Host.seconds(0.5f);
		Host.click(find("cheat_menu/delete_btn"));
		Assert.False(PlayerPrefs.HasKey("riorex_levelka") || PlayerPrefs.HasKey("riorex_pole_hviezdy"));
		Assert.Empty(Host.exceptions);
		find("Canvas/menu").GetComponent<_menu>().exituj(); Host.reset(); // quitting saves the delete: a new run finds nothing
		Assert.False(PlayerPrefs.HasKey("riorex_levelka"));
	}

	[Fact]
	public void sound_toggles_set_the_mixer_swap_sprites_save_and_come_back()
	{
		Host.load("_menu"); Host.seconds(1f);
		Host.tap(KeyCode.Escape); Host.seconds(0.5f);
		GameObject music = find("options_menu/music_btn"), fx = find("options_menu/sound_fx_btn");
		Host.click(music);
		Host.click(fx);
		// Off sets the mixer to -80 dB.
		Assert.Equal((-80f, -80f), (mixer("music_volume"), mixer("sound_fx_volume")));
		Assert.Equal("vypnute", music.GetComponent<Image>().sprite.name);
		Host.click(music);   // music back on
		Assert.Equal(_menu.zmena_decibelov_music, mixer("music_volume"));
		// Default 5 makes a missing key fail instead of reading as 0.
		Assert.Equal((0, -80), (PlayerPrefs.GetInt("riorex_music_volume", 5), PlayerPrefs.GetInt("riorex_sound_fx_volume")));

		// a new run reads them back from the file into the mixer and the toggles
		Host.reset(); scenes.register();
		// The mixer starts opposite to the saved values, so the check below proves the menu
		// applied the file.
		scenes.mixer.SetFloat("music_volume", -80f); scenes.mixer.SetFloat("sound_fx_volume", 0f);
		Host.load("_menu"); Host.frames(2);
		Assert.Equal((_menu.zmena_decibelov_music, -80f), (mixer("music_volume"), mixer("sound_fx_volume")));
		fx = find("options_menu/sound_fx_btn");
		Assert.Equal("vypnute", fx.GetComponent<Image>().sprite.name);
		Assert.True(find("options_menu/music_btn").GetComponent<prepni_button>().zapnuty);
		Host.click(fx);   // sound fx back on: the menu's decibel value
		Assert.Equal(_menu.zmena_decibelov_sound_fx, mixer("sound_fx_volume"));
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void loading_screen_fills_its_bar_then_activates_the_level()
	{
		// A stand-alone level005 scene holding one object.
		Host.scene("level005", () => Host.make("level005_root"));
		_menu.scena_po_medziscene = "level005";
		Host.load("_scene_medzi");
		Image bar = find("Canvas/bar").GetComponent<Image>();
		Host.seconds(1f);
		Assert.InRange(bar.fillAmount, 0.4f, 0.6f);   // half full, the level still waits
		Assert.Equal("_scene_medzi", scena);
		Assert.True(Host.until(() => scena == "level005", 3f));
		Assert.Equal(1f, bar.fillAmount);   // what the bar showed last: full
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void logos_follow_the_site_lock_and_links_open_the_fitting_address()
	{
		// transform.Find also reaches inactive children, which GameObject.Find does not, so hidden
		// logos can still be checked.
		GameObject logo(string meno) => find("Canvas/logicko_btn").transform.Find(meno).gameObject;
		(bool, bool, bool) loga() => (logo("norronor01_btn").activeSelf, logo("aldelio01_btn").activeSelf, logo("google01_btn").activeSelf);

		// own site (also a subdomain): our logo, its link
		Host.page_url = "https://www.riorex.example/hra/index.html";
		Host.load("_menu"); Host.seconds(0.5f);
		Assert.Equal(0, site_lock_skript.hra_ukradnuta);
		Assert.Equal((true, false, false), loga());
		Host.pointer(logo("norronor01_btn"), "down");
		Assert.Equal("http://portal-c.example", Host.opened_url);
		Host.pointer(logo("aldelio01_btn"), "down");   // hidden: nothing opens
		Assert.Equal("http://portal-c.example", Host.opened_url);

		// another host: the publisher's logos, their link for a stolen game
		Host.page_url = "https://games.other.example/riorex";
		Host.load("_menu"); Host.seconds(0.5f);
		Assert.Equal(1, site_lock_skript.hra_ukradnuta);
		Assert.Equal((false, true, true), loga());
		Host.pointer(logo("google01_btn"), "down");
		Assert.Equal("http://portal-a.example", Host.opened_url);
		Assert.Empty(Host.exceptions);
	}
}
