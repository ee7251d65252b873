// Enemies run from their scripts on levels built in code (uroven + nepriatel).
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests
{
	public EnemyTests() { hra.nova(); }

	static GameObject F(string cesta) => GameObject.Find(cesta);
	static GameObject rex => F("trex");
	static dino_controller dc => rex.GetComponent<dino_controller>();
	/// <summary>
	/// Host.run records what scripts throw instead of failing, so each test checks this list at the
	/// end.
	/// </summary>
	static void ok() => Assert.Empty(Host.exceptions);

	[Fact]
	public void spawner()
	{
		uroven.postav(3, null, () =>
		{
			var r = Host.make("objekty/rodidlo", typeof(rodidlo_skript)).GetComponent<rodidlo_skript>();
			r.pauza_na_zaciatku = 2; r.frekvencia = 1;
			Host.make("objekty/rodidlo/rak").SetActive(false);
		});
		// With a 2 s opening pause and a frequency of 1: none by 2.5 s, one by 3.5 s, two by 4.5
		// s.
		Host.seconds(2.5f);
		Assert.Empty(bordel("rak"));
		Host.seconds(1);
		Assert.Single(bordel("rak"));
		Host.seconds(1);
		Assert.Equal(2, bordel("rak").Length);
		ok();
	}

	/// <summary>Level 3 with navyse's enemies; the rex held up (no gravity) on a ground its foot sensor touches.</summary>
	static void level(System.Action navyse)
	{
		uroven.postav(3, null, () => { nepriatel.trex_coll(); nepriatel.zdroj("crepiny_auto"); nepriatel.zdroj("vybuch_moj_velmi_maly2"); navyse();
			// Tagged and layered "poda", the ground is at y -2.4 and 400 wide.
			GameObject z = nepriatel.box("objekty/poda", 0, -2.4f, 400, 1, false); z.tag = "poda"; z.layer = LayerMask.NameToLayer("poda"); });
		// With no gravity the rex keeps its height, and only the test moves it.
		rex.GetComponent<Rigidbody2D>().gravityScale = 0;
	}
	/// <summary>The rex off the ground, falling (the controller's state played).</summary>
	static void skok() { rex.transform.position += Vector3.up; rex.GetComponentInChildren<Animator>().Play("dino_falling"); }
	static Rigidbody2D rb(string meno, string cast = "/karoseria") => F(nepriatel.cesta(meno) + cast).GetComponent<Rigidbody2D>();
	static Transform karo(string meno) => rb(meno).transform;
	static auto_skript auto(string meno) => F(nepriatel.cesta(meno)).GetComponent<auto_skript>();

	/// <summary>The vehicle sleeps at x till the rex comes near, runs into it (-20), turns 20 past it.</summary>
	static Transform prejazd(string meno, float x)
	{
		Transform k = karo(meno);
		Host.seconds(1.5f);
		// The rex is still far away, so the vehicle has not moved from x.
		Assert.Equal(x, k.position.x, 1);
		// Moving the rex to 5 brings it close enough to wake the vehicle.
		rex.transform.position = new Vector3(5, 0, 0);
		Host.until(() => k.position.x < -10, 10);
		// A run-over costs 20, so life goes from 100 to 80.
		Assert.Equal(80, dc.zivot, 1);
		// Positive x velocity means the vehicle has turned back.
		Host.until(() => rb(meno).velocity.x > 0, 5);
		return k;
	}

	[Fact]
	public void bulldozer()
	{
		RectTransform panel = null;
		level(() =>
		{
			panel = nepriatel.infopanel("infopanel_jump");
			nepriatel.vozidlo("bulldozer", 12, 0, typeof(bulldozer_skript), typeof(bulldozer_detektor));
			foreach (string p in new[] { "pas1", "pas2" }) Host.make(nepriatel.cesta("bulldozer") + "/pasy/" + p, typeof(SpriteRenderer), typeof(HingeJoint2D));
		});
		// After turning, farba01 is mirrored.
		Assert.Equal(-1, prejazd("bulldozer", 12).Find("farba01").localScale.x, 1);
		// The hint drops to -45 while the vehicle is in play.
		Assert.Equal(-45, panel.anchoredPosition.y, 1);

		skok();
		// With 10 life left, the next hit destroys it.
		auto("bulldozer").zivot = 10;
		Assert.True(Host.until(() => _game.pocet_destroyed == 1, 10)); // comes back under the falling rex
		Assert.Equal(80, dc.zivot, 1);
		Assert.Equal(500 + 700, Camera.main.GetComponent<_game>().score_level); // 500, then the wreck's 200 within 1 s counts 700
		Assert.NotEmpty(bordel("crepiny_auto"));
		// The tracks go to bordel and turn black.
		Assert.Equal(Color.black, F("bordel/pasy/pas1").GetComponent<SpriteRenderer>().color);
		Host.seconds(5);
		Assert.Equal(160, panel.anchoredPosition.y, 1); // the hint went back up
		ok();
	}

	[Fact]
	public void monster_truck()
	{
		level(() =>
		{
			nepriatel.vozidlo("monster_truck", 12, 0, typeof(monster_truck_skript), typeof(monster_truck_detektor));
			// The bomb sits 2 above the body.
			nepriatel.bomba(nepriatel.cesta("monster_truck") + "/karoseria/bomba02", typeof(bomba_sud_skript)).transform.localPosition = new Vector3(0, 2, 0);
		});
		Transform k = prejazd("monster_truck", 12);
		Assert.Equal(-1, k.localScale.x, 1);
		Assert.Single(bordel("bomba02")); // 4–20 ahead of the rex: a bomb every 2 s
		skok();
		Host.until(() => k.position.x > 10, 5);
		Assert.Equal(80, dc.zivot, 1); // falling onto it costs nothing
		ok();
	}

	[Fact]
	public void transporter()
	{
		RectTransform panel = null;
		level(() =>
		{
			panko_builder.strely();
			panel = nepriatel.infopanel("infopanel_transporter");
			nepriatel.vozidlo("transporter", 9, 0, typeof(transporter_skript), typeof(transporter_detektor));
			nepriatel.hlaven(nepriatel.cesta("transporter") + "/karoseria/farba01").transform.localEulerAngles = new Vector3(0, 0, 180); // looks where it drives
		});
		Transform k = prejazd("transporter", 9);
		// The transporter adds one to the count of vehicles to destroy.
		Assert.Equal(1, _game.to_destroy);
		Assert.Equal(-45, panel.anchoredPosition.y, 1);
		Assert.True(Host.until(() => rb("transporter").velocity.x == 0, 5)); // back within 10 of the rex: stops
		float x = k.position.x;
		// It stops about 10 short of the rex at 5.
		Assert.Equal(-5, x, 0);
		Host.seconds(1.1f);
		// The first rocket comes 1.1 s after the stop and the second within 3 s more.
		Assert.Single(rakety());
		Host.seconds(3);
		Assert.Equal(2, rakety().Length);
		Assert.True(Host.until(() => k.position.x > x + 2, 3)); // moves on after 6 s
		// Two hits of 20 take life from 80 to 40.
		Assert.Equal(40, dc.zivot, 1); // both rockets hit the rex
		Assert.Equal(160, panel.anchoredPosition.y, 1);
		ok();
	}

	[Fact]
	public void bombers()
	{
		level(() =>
		{
			panko_builder.strely();
			nepriatel.lietadlo("bombarder", 12, 8, typeof(bombarder_skript));
			nepriatel.bomba("objekty/bombarder/karoseria/bomba", typeof(bomba_skript));
			nepriatel.lietadlo("bombarder2", -14, 8, typeof(bombarder2_skript));
			nepriatel.hlaven("objekty/bombarder2/karoseria/farba04");
		});
		Transform b1 = F("objekty/bombarder/karoseria").transform, b2 = F("objekty/bombarder2/karoseria").transform;
		Host.seconds(0.5f); // both within 15: awake, flying towards -x
		// The bombers started at 12 and -14.
		Assert.True(b1.position.x < 11 && b2.position.x < -15);
		Assert.True(Host.until(() => b1.localScale.x < 0, 5)); // 20 past the rex: turns
		Assert.True(b1.position.x < -20);
		Assert.True(Host.until(() => bordel("bomba_copy").Length == 1, 5)); // within 10: a bomb every 3 s
		Assert.NotEmpty(rakety()); // the other one fires a guided rocket
		ok();
	}

	[Fact]
	public void bombs_hurt_the_body_not_the_tail_explode_on_shots_and_bombs_land_on_ground()
	{
		GameObject bomba(string meno, float x, float y, System.Type skript = null)
		{
			GameObject b = nepriatel.bomba("objekty/" + meno, skript ?? typeof(bomba_skript));
			b.transform.position = new Vector3(x, y, 0);
			b.SetActive(true);
			return b;
		}
		GameObject telo = null, chvost = null, strela = null, sud = null, d = null, e = null;
		level(() =>
		{
			telo = bomba("bomba_telo", 0, 4);
			chvost = bomba("bomba_chvost", -3, 4);
			strela = bomba("bomba_strela", 10, 4);
			nepriatel.box("objekty/strela_x", 10, -1, 1, 1, true);
			d = bomba("bomba_d", 20, 4);
			e = bomba("bomba_e", 20, -1);
			sud = bomba("bomba_sud", 2.2f, 0, typeof(bomba_sud_skript));
		});
		e.GetComponent<Rigidbody2D>().gravityScale = sud.GetComponent<Rigidbody2D>().gravityScale = 0; // the barrel rolls level
		Host.seconds(0.8f);
		Assert.True(telo == null && sud == null && chvost != null); // the body is hit (not the tail): -19 each, pushed away
		// Two hits of 19 take life from 100 to 62.
		Assert.Equal(100 - 2 * 19, dc.zivot, 1);
		Rigidbody2D r = rex.GetComponent<Rigidbody2D>();
		Assert.True(r.velocity.x < 0 && r.velocity.y < 0);
		r.velocity = Vector2.zero; // the ground would stop it
		Host.seconds(1);
		Assert.True(strela == null && d == null && e == null); // a shot after 0.5 s, another bomb
		// Five bombs exploded: telo and sud, then strela, d and e. chvost only landed.
		Assert.Equal(5, bordel("vybuch_bomba").Count(v => v.activeSelf));
		Assert.Equal(RigidbodyType2D.Static, chvost.GetComponent<Rigidbody2D>().bodyType); // landed on the ground
		Assert.True(chvost.transform.Find("prach_bomba").gameObject.activeSelf && chvost.transform.Find("maska").gameObject.activeSelf);
		ok();
	}

	[Fact]
	public void drone_cannon_laser_chainsaw()
	{
		GameObject delo = null, laser = null, pila = null;
		string m = "objekty/drevorubac/ruka/motorovka";
		level(() =>
		{
			panko_builder.strely();
			nepriatel.lietadlo("dron", -8, 0, typeof(dron_skript));
			delo = Host.make("objekty/delo", typeof(delo01_skript));
			delo.transform.position = new Vector3(6, 3, 0);
			// At 100 percent the cannon fires at every chance.
			delo.GetComponent<delo01_skript>().pravdepodobnost_strielania_perc = 100;
			scenes.gramec("objekty/delo/gramec", "vystrel06");
			Host.make("objekty/delo/hlaven01/ustie/muzzle", typeof(SpriteRenderer)).transform.parent.parent.gameObject.AddComponent<SpriteRenderer>();
			laser = Host.make("objekty/laser", typeof(LineRenderer), typeof(SpriteRenderer), typeof(laserovy_luc_skript));
			laser.transform.position = new Vector3(20, 10, 0);
			laser.transform.eulerAngles = new Vector3(0, 0, -90);
			Host.make("objekty/laser/laser_koniec");
			pila = nepriatel.box(m, 30, 0, 0.4f, 0.4f, true);
			pila.AddComponent<motorovka_skript>();
			Host.make(m + "/blood", typeof(ParticleSystem));
			foreach (string z in new[] { "1", "2" }) Host.make(m + "/motorovka_zvuk" + z, typeof(AudioSource));
		});
		LineRenderer luc = laser.GetComponent<LineRenderer>();
		Host.seconds(0.1f);
		Assert.Equal(-1.9f, luc.GetPosition(1).y, 2); // the laser ends on the ground
		rex.transform.position = new Vector3(20, 0, 0);
		Host.seconds(0.1f);
		Assert.Equal(1.5f, luc.GetPosition(1).y, 2); // ... or on the rex
		// The rex goes back to 0 for the cannon and drone checks.
		rex.transform.position = Vector3.zero;

		Assert.True(Host.until(() => dc.zivot < 100, 3)); // the cannon aims at the rex's head and fires
		Host.seconds(4);
		Vector3 v = F("objekty/dron/karoseria").transform.position - rex.transform.position;
		Assert.True(v.y > 4.5f && v.y < 7 && v.x > 2.5f && v.x < 5); // the drone hovers above and ahead

		delo.SetActive(false);
		Host.seconds(1);
		float zivot = dc.zivot;
		pila.transform.position = new Vector3(0.8f, 0, 0); // cuts into the rex's body
		Host.seconds(1.3f);
		Assert.InRange(zivot - dc.zivot, 2, 3); // -1 a touch, the collider refreshed every 0.6 s
		Assert.True(pila.transform.Find("blood").GetComponent<ParticleSystem>().isPlaying);
		pila.transform.parent.parent = F("bordel").transform; // dropped
		zivot = dc.zivot;
		Host.seconds(3.1f);
		// A dropped saw does no more harm.
		Assert.Equal(zivot, dc.zivot);
		Assert.Equal(0, pila.transform.Find("motorovka_zvuk1").GetComponent<AudioSource>().volume, 2); // faded out
		ok();
	}

	[Fact]
	public void escaping_vehicles()
	{
		GameObject zeriavnik = null;
		level(() =>
		{
			panko_builder.strely();
			Host.make("objekty/hranica_plnej_rychlosti_tahaca").transform.position = new Vector3(60, 0, 0);
			nepriatel.vozidlo("tahac", 25, 0, typeof(tahac_skript));
			nepriatel.vozidlo("lanovka", 8, 10, typeof(lanovka_skript));
			nepriatel.vozidlo("lanovka_boss", -15, 10, typeof(lanovka_boss_skript));
			Host.make("auto_lanovka_boss/pasazieri/panko_policajt_v_aute");
			nepriatel.vozidlo("kabinka", 50, 0, typeof(kabika_zeriav_skript));
			zeriavnik = panko_builder.panko("objekty/pankovia/panko_zeriavnik", new Vector3(50, 5, 0), 0);
			foreach (string z in new[] { "elevator_start", "elevator_stop" })
				Host.make("trex/gramec/" + z, typeof(AudioSource)).GetComponent<AudioSource>().clip = new AudioClip { name = z, length = 1 };
		});
		Rigidbody2D tahac = rb("tahac"), lanovka = rb("lanovka"), boss = rb("lanovka_boss");
		Rigidbody2D kolo = rb("lanovka", "/koleso_predne"), kolo_boss = rb("lanovka_boss", "/koleso_predne");
		void jazda(float t) // no joints here: each cable car's body rides on its wheel
		{
			for (float i = 0; i < t; i += Host.frame_time) { Host.frames(1); lanovka.position = kolo.position; boss.position = kolo_boss.position; }
		}
		auto_skript kabinka = auto("kabinka");
		jazda(0.5f);
		// The truck is held for 1 s, so after 0.5 s it is still at 25.
		Assert.Equal(25, tahac.position.x, 1); // within 30: held for 1 s, then off
		jazda(1);
		Assert.InRange(tahac.velocity.x, 25, 30); // 30 before the full-speed line
		Assert.InRange(kolo.velocity.x, 4.1f, 4.3f); // within 9 the cable car starts: 7 × 0.6
		Assert.True(boss.position.x < -15); // the boss goes left first...

		kabinka.zivot = 90; // first damage: the cabin slides down with its operator
		jazda(1.6f);
		// After 1.6 s the cabin has slid down to -13.38, and its operator has gone with it.
		Assert.Equal(-13.38f, kabinka.transform.localPosition.y, 2);
		Assert.Equal(5.133f, zeriavnik.transform.localPosition.y, 2);
		kabinka.zivot = 50; // below 60: the operator falls out, the cabin is done
		jazda(0.1f);
		Assert.True(zeriavnik.GetComponent<Rigidbody2D>().simulated && zeriavnik.GetComponent<panko_controller>().enabled);
		// Unity's equality reports a destroyed object as null.
		Assert.True(kabinka == null);
		Assert.InRange(tahac.velocity.x, 17, 20); // past the line: 20 (15 when the rex is near)
		Assert.True(boss.velocity.x > 0 || kolo_boss.velocity.x > 0); // ... and turns 20 past the rex
		Host.until(() => _game.failed_vybehlo, 10);
		// The truck is past x 200, the point where failure is triggered.
		Assert.True(tahac.position.x > 200); // past border_right: failed
		Assert.Equal("truck escaped", dovod());
		ok();
	}

	[Fact]
	public void truck_slows_near_the_rex_and_damaged_cable_car_escape_reason()
	{
		level(() =>
		{
			Host.make("objekty/hranica_plnej_rychlosti_tahaca").transform.position = new Vector3(60, 0, 0);
			nepriatel.vozidlo("tahac", 70, 0, typeof(tahac_skript));
			nepriatel.vozidlo("lanovka", 150, 10, typeof(lanovka_skript));
		});
		rex.transform.position = new Vector3(55, 0, 0);
		Host.seconds(1.1f);
		Assert.InRange(rb("tahac").velocity.x, 14, 15); // the rex within 20 (none eaten): 15, not 20
		auto("tahac").zivot = 70;
		Host.seconds(0.5f);
		Assert.True(rb("tahac").velocity.x < 1); // below 80 life it slows to a stop
		karo("lanovka").position = new Vector3(201, 10, 0); // carried there by its wheel
		// Two frames are enough for the escape to be noticed.
		Host.frames(2);
		Assert.Equal("cable car escaped", dovod());
		ok();
	}

	static string dovod() => F("Canvas/failed/dovod_failed_txt").GetComponent<TMPro.TextMeshProUGUI>().text;
	/// <summary>
	/// Only active rockets are counted.
	/// </summary>
	static GameObject[] rakety() => Object.FindObjectsOfType<raketa_skript>().Select(r => r.gameObject).Where(g => g.activeSelf).ToArray();
	/// <summary>
	/// Only direct children of bordel are searched, matched by the start of their names.
	/// </summary>
	static GameObject[] bordel(string meno) => F("bordel").transform.Cast<Transform>().Where(t => t.name.StartsWith(meno)).Select(t => t.gameObject).ToArray();
}
