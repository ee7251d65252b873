// A level's flow — start and HUD, goal and well done, failed, pause, stars.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
	/// <summary>
	/// One slot for each of the 32 levels, at index level − 1, so level 3 uses [2].
	/// </summary>
	public LevelTests() { hra.nova(); _menu.pole_hviezdy = new int[32]; _menu.pole_score = new int[32]; }

	static GameObject find(string path) => GameObject.Find(path);
	static string text(string path) => find(path).GetComponent<TextMeshProUGUI>().text;
	static AudioSource zvuk(string meno) => find("Canvas/gramec/" + meno).GetComponent<AudioSource>();
	static Transform rex => find("trex").transform;
	static dino_controller dc => find("trex").GetComponent<dino_controller>();
	static _game game => Camera.main.GetComponent<_game>();
	static string scena => SceneManager.GetActiveScene().name;
	/// <summary>
	/// A scene change reaches _scene_medzi within 2 s and the target scene within 5 s more.
	/// </summary>
	static void cez_medzi(string dalsia) { Assert.True(Host.until(() => scena == "_scene_medzi", 2f)); Assert.True(Host.until(() => scena == dalsia, 5f)); }
	/// <summary>
	/// The HUD counter with its rich-text size tags around the spaces. It must match character for
	/// character.
	/// </summary>
	static string pocet(string co, int x, int y) => co + " " + x + "<size=50%> <size=100%>:<size=50%> <size=100%>" + y;

	/// <summary>The rex stands where it is (no ground here, so it floats).</summary>
	static void stoj() => rex.GetComponent<Rigidbody2D>().gravityScale = 0;

	static void box(string path, float x, bool trigger, params System.Type[] c)
	{
		// A 2 × 6 box at height 0, which covers the rex standing at y 0.
		BoxCollider2D b = uroven.o(path, c.Prepend(typeof(BoxCollider2D)).ToArray()).GetComponent<BoxCollider2D>();
		b.isTrigger = trigger; b.size = new Vector2(2, 6);
		b.transform.position = new Vector3(x, 0, 0);
	}
	static void ciel(float x) => box("objekty/ciel", x, true, typeof(ciel_skript));
	static void brana(float x) => box("objekty/zastavovacka", x, false, typeof(menic_zastavovacka));
	/// <summary>The failed panel's buttons, wired to _game as the scene's inspector wires them.</summary>
	static void buttony()
	{
		_game g = game;
		uroven.o("Canvas/failed/buttons/restart_btn", typeof(Image), typeof(Button)).GetComponent<Button>().onClick.AddListener(g.restart_btn_click);
		uroven.o("Canvas/failed/buttons/continue_btn", typeof(Image), typeof(Button)).GetComponent<Button>().onClick.AddListener(g.continue_btn_click);
	}
	/// <summary>A hidden star (hviezda_skript) held by a body until the body goes.</summary>
	static void hviezda(int i, float x)
	{
		GameObject nositel = uroven.o("objekty/nositel0" + i, typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(BoxCollider2D));
		nositel.GetComponent<Rigidbody2D>().gravityScale = 0;
		nositel.transform.position = new Vector3(x, 5, 0);
		GameObject h = uroven.o("objekty/hviezda0" + i, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(FixedJoint2D), typeof(CircleCollider2D), typeof(hviezda_skript));
		h.GetComponent<Rigidbody2D>().gravityScale = 0;
		h.GetComponent<FixedJoint2D>().enabled = false;
		h.GetComponent<CircleCollider2D>().isTrigger = true;
		h.transform.position = new Vector3(x + 0.5f, 5, 0);
		uroven.o("objekty/hviezda0" + i + "/particles", typeof(ParticleSystem));
	}

	[Fact]
	public void level_starts_with_its_properties_HUD_music_and_score()
	{
		_game.pocet_eaten = 4; _game.to_destroy = 9; well_done_skript.pocet_hviezd = 2; // left from the last level
		Screen.width = 1600; Screen.height = 1000;
		_game g = uroven.postav(3, v => { v.vlastne_to_eat = 5; v.pozadie = 2; v.poschodova_levelka = true; },
			() => uroven.o("Canvas/scalovacka", typeof(nastav_scale_recttransfomr)));
		Assert.Equal(0, _game.pocet_eaten + _game.to_destroy + well_done_skript.pocet_hviezd);
		Host.frames(1);
		// The scale was taken during the first frame at 1600 × 1000 and stays after the screen
		// changes back.
		Screen.width = 1280; Screen.height = 720;
		// the level's properties: a storeyed level shortens the jaw's reach
		Assert.Equal(1.6f, find("head/huba").GetComponent<CircleCollider2D>().radius);
		Assert.True(find("pozadie_camera/pozadie02").activeSelf);
		Assert.True(zvuk("melodia2_1").isPlaying);
		Assert.Equal(0.9f, find("Canvas").transform.Find("score_txt").localScale.x, 3);
		Assert.Equal(1f, find("Canvas_zakrytie/zakrytie").GetComponent<Image>().color.a);
		Host.seconds(3f);
		Assert.Null(find("Canvas_zakrytie/zakrytie"));
		Assert.Equal("level 3", text("scalovacka/level_txt"));
		Assert.Equal(pocet("eaten", 0, 5), text("scalovacka/eaten_txt"));
		Assert.Null(find("Canvas/score_txt"));

		// points within a second sum up: +250, then +400 for 150 more
		g.pridaj_score(250, new Vector2(5, 1), true);
		Host.seconds(0.5f);
		// 150 within a second of 250 is shown as +400, so the score is 250 + 400 + 100 = 750.
		g.pridaj_score(150, new Vector2(6, 1), true);
		// vytvor_score awards its own points, alone after a pause
		Host.seconds(1.5f);
		uroven.o("bordel/zjedene", typeof(vytvor_score)).GetComponent<vytvor_score>().hodnota = 100;
		Host.frames(2);
		Assert.Equal("SCORE: 750", text("Canvas/score_txt"));
		Assert.Equal(new[] { "+250", "+400", "+100" }, find("bordel").GetComponentsInChildren<TextMeshPro>().Select(t => t.text));
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void quota_met_then_the_finish_gives_well_done_saved_for_the_menu()
	{
		_menu.levelka = 3; _menu.pole_hviezdy[2] = 3; _menu.pole_score[2] = 100; // an earlier run of level 3
		_menu.hrana_levelka = 3; // picked in the menu
		_game g = uroven.postav(3, null, () => { ciel(20); buttony(); });
		stoj();
		_game.to_eat = 2; // as two people count themselves
		Host.seconds(3f);
		// too early at the finish: "go back", once till the rex walks away
		int svih = zvuk("svih3").plays;
		// A step back to x 10 does not arm the warning again, but going to 0 does. Three arrivals
		// at 20 thus give two sounds.
		foreach (float x in new[] { 20f, 10f, 20f, 0f, 20f }) { rex.position = new Vector3(x, 0, 0); Host.seconds(0.2f); }
		Assert.Equal("go back and\neat them all!", text("textboxy/textbox_left"));
		Assert.Equal(svih + 2, zvuk("svih3").plays);
		Assert.Null(find("Canvas/well_done"));

		rex.position = Vector3.zero;
		_game.pocet_eaten = 2; g.pridaj_score(500, rex.position, true); // as the rex's swallows do
		Assert.True(Host.until(() => find("Canvas/blesk") != null, 1f));
		Host.seconds(2f);
		Assert.Equal("GO TO THE \nFINISH", text("textboxy/textbox_right"));
		Assert.Equal(1, zvuk("blesk").plays);

		// the last person still in the jaw, as the bite leaves it
		(dc.panko_v_papuli = uroven.o("objekty/panko01", typeof(panko_controller))).SetActive(false);
		find("trex/trex_anim/hips/spine/neck/head").GetComponent<Animator>().Play("huba_panko");
		rex.position = new Vector3(20, 0, 0);
		Host.seconds(1f);
		// 500 plus 250 for the one swallowed at the finish gives 750.
		Assert.Equal("SCORE: 750", text("well_done/score_txt")); // swallowed at the finish: +250
		Assert.Null(find("well_done/hviezdy/hviezda01"));
		Assert.Equal(0f, hra.pos("Canvas/well_done").x);
		foreach (string s in new[] { "scalovacka/eaten_txt", "textboxy/textbox_right", "Canvas/ovladanie" }) Assert.Null(find(s));
		Assert.Equal((false, true), (zvuk("melodia2_1").isPlaying, zvuk("melodia3_1").isPlaying));
		// the best progress saved, the next level open
		Assert.Equal((4, 3, 750), (_menu.levelka, _menu.pole_hviezdy[2], _menu.pole_score[2]));
		Assert.Equal((4, 750), (PlayerPrefs.GetInt("riorex_levelka"), PlayerPrefsX.GetIntArray("riorex_pole_score")[2]));

		Host.tap(KeyCode.Space);
		cez_medzi("_menu");
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void quota_overrides_gate_and_boss_level()
	{
		// five people counted, but this level asks for 2; a gate stands until they are eaten
		uroven.postav(4, v => v.vlastne_to_eat = 2, () => { brana(10); ciel(20); });
		stoj();
		_game.to_eat = 5;
		Host.seconds(3f);
		Assert.Equal(pocet("eaten", 0, 2), text("scalovacka/eaten_txt"));
		// Level 4 plays melodia2_2, where level 3 played melodia2_1.
		Assert.Equal((true, false), (zvuk("melodia2_2").isPlaying, zvuk("melodia2_1").isPlaying)); // an even level
		rex.position = new Vector3(10, 0, 0);
		Host.seconds(0.2f);
		Assert.Equal("go back and eat \nall the people", text("textboxy/textbox_left"));
		_game.pocet_eaten = 2;
		Host.seconds(0.7f);
		Assert.Null(find("objekty/zastavovacka"));
		rex.position = new Vector3(20, 0, 0);
		Host.seconds(0.2f);
		Assert.True(find("Canvas/well_done").activeSelf);

		// the last level, a boss level counting destroyed ones, ends on its quota (1 of 3), without the finish
		uroven.postav(32, v => { v.level_eaten = false; v.level_destroyed = true; v.boss_level = true; v.vlastne_to_destroy = 1; });
		_game.to_destroy = 3;
		Host.seconds(1f);
		Assert.Equal(pocet("destroyed", 0, 1), text("scalovacka/eaten_txt"));
		// The count jumps past its quota of 1 to 2 between two checks, and the level still ends.
		_game.pocet_destroyed = 2; // the boss and one more broken between two checks
		Host.seconds(0.7f);
		Assert.True(find("Canvas/well_done").activeSelf);
		// The boss level ends without the lightning of a met quota.
		Assert.Equal(0, zvuk("blesk").plays);
		Assert.Equal(32, _menu.levelka); // no level after it to open
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void rex_dies_level_failed_then_R_restarts_it()
	{
		uroven.postav(3, null, () =>
		{
			dc.weapon_bary_string.Add("minigun100");
			find("Canvas/failed").GetComponent<RectTransform>().anchoredPosition = new Vector2(1600, 0); // off screen, as in the scene
		});
		stoj();
		Host.seconds(3f);
		dc.zivot = 0; // the rex's life runs out
		Host.seconds(2.5f);
		// A death of the rex gives an empty reason.
		Assert.Equal("", text("failed/dovod_failed_txt"));
		Assert.Equal(0f, hra.pos("Canvas/failed").x);
		Assert.Equal(60f, hra.pos("scalovacka/ammobar").y);
		Assert.Equal(0f, find("btn02/kruh02").GetComponent<Image>().color.a); // the joysticks fade
		Assert.True(find("hlavicka/Canvas/logicko_btn").activeSelf);
		Assert.Equal(0, admobdemo.requests); // not 40 s into the level yet

		Host.tap(KeyCode.R);
		cez_medzi("level003");
		Host.seconds(1f);
		Assert.Null(find("Canvas/failed"));
		Assert.True(dc.enabled);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void late_failure_asks_for_an_ad_Space_restarts_and_continue_leaves()
	{
		uroven.postav(4, null, buttony);
		Host.seconds(0.2f);
		Host.tap(KeyCode.R); // R before the fade-in has started the preload of the next scene
		cez_medzi("level004");
		stoj();
		Host.tap(KeyCode.Space); // nothing to confirm while playing
		// After 41 s the 40 s mark has passed, so this failure asks for an ad.
		Host.seconds(41f);
		Assert.Equal("level004", scena);
		game.failed_prid("food escaped"); // a civilian past the border
		Host.seconds(1.5f);
		Assert.Equal("food escaped", text("failed/dovod_failed_txt"));
		Assert.Equal(1, admobdemo.requests);
		Host.tap(KeyCode.Space);
		cez_medzi("level004");

		Host.seconds(3f);
		game.failed_prid("food escaped");
		Host.seconds(0.5f);
		// R and the button together during one restart still give a single pass through
		// _scene_medzi.
		Host.tap(KeyCode.R); // R too while the restart is on its way: no harm
		Host.click(find("failed/buttons/restart_btn"));
		cez_medzi("level004");
		Host.seconds(3f);
		game.failed_prid("");
		Host.click(find("failed/buttons/continue_btn"));
		Assert.True(Host.until(() => scena == "_menu", 8f));
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void pause_stops_time_sound_and_rex_then_resumes()
	{
		uroven.postav(3);
		stoj();
		Host.seconds(3f);
		Host.tap(KeyCode.Escape);
		// Time.time stays frozen at this value while paused.
		float cas = Time.time;
		Host.seconds(1f);
		Assert.True(find("Canvas/options_menu").activeSelf);
		Assert.Null(find("Canvas/ovladanie"));
		Assert.Equal((0f, 0f, cas, false), (Time.timeScale, AudioListener.volume, Time.time, dc.enabled));
		Camera.main.GetComponent<set_cursor>().OnMouseEnter(); // the hand over a button
		Host.tap(KeyCode.P);
		Assert.Null(find("Canvas/options_menu"));
		Assert.True(find("Canvas/ovladanie").activeSelf);
		Assert.Equal((1f, 1f, true), (Time.timeScale, AudioListener.volume, dc.enabled));
		Assert.False(Camera.main.GetComponent<set_cursor>().ruka);

		// paused after the rex died: resuming wakes neither it nor the joysticks
		dc.zivot = 0;
		Host.seconds(1f);
		Host.tap(KeyCode.P);
		// Pause and resume again, this time with the rex dead.
		Host.tap(KeyCode.P);
		Assert.False(dc.enabled);
		Assert.Null(find("Canvas/ovladanie"));
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void three_stars_pop_out_when_their_holders_go_and_light_the_HUD()
	{
		// Each star starts 0.5 right of its holder, at y 5, with holders at x 10, 20 and 30.
		_game g = uroven.postav(3, null, () => { for (int i = 1; i <= 3; i++) hviezda(i, 10 * i); });
		stoj();
		Host.seconds(0.5f);
		int hud() => Enumerable.Range(1, 3).Count(i => find("hviezdicky/hviezda0" + i) != null);
		Assert.Equal(0, hud());
		Transform nositel1 = find("objekty/nositel01").transform, hviezda1 = find("objekty/hviezda01").transform;
		nositel1.GetComponent<Rigidbody2D>().velocity = new Vector2(4, 0);
		Host.seconds(1f);
		Assert.Equal(nositel1.position.x + 0.5f, hviezda1.position.x, 2); // the star rides its holder, hidden
		Assert.False(hviezda1.GetComponent<SpriteRenderer>().enabled);

		// the holders go: one destroyed, one inactive, one hidden
		Object.Destroy(nositel1.gameObject);
		find("objekty/nositel02").SetActive(false);
		find("objekty/nositel03").GetComponent<SpriteRenderer>().enabled = false;
		Host.frames(2);
		// Destroying, deactivating and hiding all release a star, and all three are counted within
		// two frames.
		Assert.Equal(3, well_done_skript.pocet_hviezd);
		Assert.True(hviezda1.GetComponent<SpriteRenderer>().enabled);
		Host.seconds(0.5f);
		Assert.Equal(3, zvuk("respawn").plays);
		Assert.True(Host.until(() => new[] { 1, 2, 3 }.All(i => find("objekty/hviezda0" + i) == null), 9f)); // flown to the HUD
		Assert.Equal(3, hud());
		Assert.Equal(3, zvuk("positivewin").plays);

		g.zavolaj_well_done();
		Host.frames(1); // saved once the finish's call is over
		Assert.True(find("well_done/hviezdy/hviezda03").activeSelf);
		Assert.Equal(3, _menu.pole_hviezdy[2]);
		Assert.Empty(Host.exceptions);
	}
}
