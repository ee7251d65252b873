// J7–J11: a level's flow — start and HUD, goal and well done, failed, pause, stars.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
	public LevelTests() { hra.nova(); _menu.pole_hviezdy = new int[32]; _menu.pole_score = new int[32]; }

	static GameObject find(string path) => GameObject.Find(path);
	static string text(string path) => find(path).GetComponent<TextMeshProUGUI>().text;
	static AudioSource zvuk(string meno) => find("Canvas/gramec/" + meno).GetComponent<AudioSource>();
	static Transform rex => find("trex").transform;
	static dino_controller dc => find("trex").GetComponent<dino_controller>();
	static string scena => SceneManager.GetActiveScene().name;
	static string pocet(string co, int x, int y) => co + " " + x + "<size=50%> <size=100%>:<size=50%> <size=100%>" + y;

	/// <summary>The rex stands at x (the stand-in's physics holds no ground, so it does not fall).</summary>
	static void stoj(float x)
	{
		rex.GetComponent<Rigidbody2D>().gravityScale = 0;
		rex.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		rex.position = new Vector3(x, 0, 0);
	}

	// --- what the level scenes hold beside the shared level (uroven) ---
	static GameObject box(string path, float x, bool trigger, params System.Type[] c)
	{
		GameObject g = uroven.o(path, c.Prepend(typeof(BoxCollider2D)).ToArray());
		g.GetComponent<BoxCollider2D>().isTrigger = trigger;
		g.GetComponent<BoxCollider2D>().size = new Vector2(2, 6);
		g.transform.position = new Vector3(x, 0, 0);
		return g;
	}
	static void ciel(float x) => box("objekty/ciel", x, true, typeof(ciel_skript));
	static void brana(float x) => box("objekty/zastavovacka", x, false, typeof(menic_zastavovacka));
	/// <summary>The failed and well-done buttons, wired to _game as the scene's inspector wires them.</summary>
	static void buttony()
	{
		_game g = Camera.main.GetComponent<_game>();
		uroven.o("Canvas/failed/buttons/restart_btn", typeof(Image), typeof(Button)).GetComponent<Button>().onClick.AddListener(g.restart_btn_click);
		uroven.o("Canvas/failed/buttons/continue_btn", typeof(Image), typeof(Button)).GetComponent<Button>().onClick.AddListener(g.continue_btn_click);
		uroven.o("Canvas/well_done/buttons/continue_btn", typeof(Image), typeof(Button)).GetComponent<Button>().onClick.AddListener(g.continue_btn_click);
	}
	/// <summary>A hidden star (hviezda_skript prefab) on a body that holds it until the body goes.</summary>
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
	public void J7_level_starts_with_its_properties_HUD_music_and_score()
	{
		_game.pocet_eaten = 4; _game.to_destroy = 9; well_done_skript.pocet_hviezd = 2; // left from the last level
		Screen.width = 1600; Screen.height = 1000;
		_game g = uroven.postav(3, v => { v.vlastne_to_eat = 5; v.pozadie = 2; v.poschodova_levelka = true; },
			() => uroven.o("Canvas/scalovacka", typeof(nastav_scale_recttransfomr)));
		Assert.Equal(0, _game.pocet_eaten + _game.to_destroy + well_done_skript.pocet_hviezd);
		Host.frames(1);
		Screen.width = 1280; Screen.height = 720;
		// the rex started with this level's properties: a storeyed level shortens the jaw's reach
		Assert.Equal(1.6f, find("trex/trex_anim/hips/spine/neck/head/huba").GetComponent<CircleCollider2D>().radius);
		Assert.True(find("pozadie_camera/pozadie02").activeSelf);
		Assert.Null(find("pozadie_camera/pozadie01"));
		Assert.True(zvuk("melodia2_1").isPlaying);
		Assert.False(zvuk("melodia2_2").isPlaying);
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
		g.pridaj_score(150, new Vector2(6, 1), true);
		Assert.Equal("SCORE: 650", text("Canvas/score_txt"));
		Assert.Equal(new[] { "+250", "+400" }, find("bordel").GetComponentsInChildren<TextMeshPro>().Select(t => t.text));
		// an object with vytvor_score awards its own points, alone after a pause
		Host.seconds(1.5f);
		uroven.o("bordel/zjedene", typeof(vytvor_score)).GetComponent<vytvor_score>().hodnota = 100;
		Host.frames(2);
		Assert.Equal("SCORE: 750", text("Canvas/score_txt"));
		Assert.Equal("+100", find("bordel").GetComponentsInChildren<TextMeshPro>().Last().text);
		Assert.Empty(Host.exceptions);
	}
}
