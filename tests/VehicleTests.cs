/*
 * Exercises vehicles on a built level: a car burning and breaking up, a police car and a
 * helicopter letting people out, tanks and the megatank boss firing, car colours and the level
 * quota, and cars ended by a stomp or a crusher. Each test builds its scene through level, then
 * drives time with Host.seconds, Host.frames or Host.until and checks the scene by object paths.
 * Objects are looked up again after time passes, because destroyed vehicles leave their paths
 * empty and spawned debris appears under "bordel". Each test ends with ok, which requires that no
 * exception was recorded meanwhile.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class VehicleTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so hra.nova runs before every test and each one
	/// starts from a fresh game.
	/// </summary>
	public VehicleTests() { hra.nova(); }

	// level n with the bullet pool, the vehicles from pridaj, the rex at x 0 on a ground "poda"
	static void level(int n, System.Action pridaj, System.Action<vlastnosti_levelky> nastav = null)
	{
		// The setup runs inside postav: the bullet pool comes first, then the test's own vehicles,
		// then the rex loses gravity and a 400-wide "poda" ground is laid at y -1.6, as in the rex
		// tests.
		uroven.postav(n, nastav, () =>
		{
			panko_builder.strely();
			pridaj();
			// With gravity 0 the rex stays at its height, and the tests can move it by setting its
			// position.
			c<Rigidbody2D>("trex").gravityScale = 0f;
			GameObject zem = uroven.o("objekty/zem", typeof(BoxCollider2D));
			zem.tag = "poda";
			zem.GetComponent<BoxCollider2D>().size = new Vector2(400, 1);
			zem.transform.position = new Vector3(0, -1.6f, 0);
		});
	}

	static GameObject najdi(string path) => GameObject.Find(path);
	static T c<T>(string path) => GameObject.Find(path).GetComponent<T>();
	static void ok() => Assert.Empty(Host.exceptions);

	[Fact]
	public void car_burns_and_breaks_up()
	{
		level(4, () =>
		{
			auto_builder.auto("auto01", new Vector3(10, 0, 0));
			// The passenger is built inactive inside the car's "pasazieri" and only shows up later
			// under "pankovia" once the car is destroyed.
			panko_builder.panko("auto_auto01/pasazieri/panko_1", new Vector3(10, 0, 0), 0).SetActive(false);
		});
		auto_skript aus = c<auto_skript>("auto_auto01/auto01");
		Host.frames(2);
		aus.zivot -= 60; // a hit of the rex's weapon
		Host.frames(3);
		Assert.True(aus.transform.Find("karoseria/flames").GetComponent<ParticleSystem>().isPlaying);
		SpriteRenderer bar = c<SpriteRenderer>("bordel/lifebar");
		Assert.Equal(1f, bar.color.a);
		// After the 60 hit the bar's base sprite is 0.8 wide, and 2.5 s later the whole bar has
		// faded to alpha 0.
		Assert.Equal(0.8f, bar.transform.Find("bar_zaklad").GetComponent<SpriteRenderer>().size.x, 3);
		Host.seconds(2.5f);
		Assert.Equal(0f, bar.color.a, 3);

		aus.zivot = 0;
		Host.frame_time = 0.06f; Host.frames(1); Host.frame_time = 0.02f; // a slow frame: three physics steps before the destroy
		Host.frames(1);
		Assert.True(c<Rigidbody2D>("pankovia/panko_1").velocity.y > 0); // thrown out
		Assert.Equal("SCORE: 200", c<TMPro.TextMeshProUGUI>("Canvas/score_txt").text);
		Assert.True(c<Rigidbody2D>("bordel/vrak").velocity.y > 0);
		Assert.NotNull(najdi("bordel/vybuch_moj"));
		Assert.Null(najdi("auto_auto01/auto01"));
		Assert.Null(najdi("bordel/lifebar"));
		ok();
	}

	[Fact]
	public void police_car_brakes_by_the_rex_and_lets_policemen_out()
	{
		level(4, () =>
		{
			auto_builder.auto("policecar", new Vector3(12, 0, 0), 1, typeof(policecar_skript));
			for (int i = 1; i <= 2; i++)
			{
				GameObject p = panko_builder.panko("auto_policecar/pasazieri/panko_" + i, new Vector3(12, 0, 0), 0);
				p.GetComponent<nastav_panka_skript>().zmrznuty = true;
				p.transform.localScale = new Vector3(-1, 1, 1); // facing the rex
			}
		});
		Transform karo = najdi("policecar/karoseria").transform;
		// Each sound is a child AudioSource under the body's "gramec_predmet", checked by whether
		// it is playing.
		bool zvuk(string z) => karo.Find("gramec_predmet/" + z).GetComponent<AudioSource>().isPlaying;
		Rigidbody2D kolo = c<Rigidbody2D>("policecar/koleso_predne");
		Host.frames(3);
		Assert.True(zvuk("police01"));
		Assert.True(kolo.angularVelocity > 0); // the engine turns the wheels
		karo.GetComponent<Rigidbody2D>().velocity = new Vector2(-6, 0); // as on the ground
		Assert.True(Host.until(() => zvuk("skid01"), 3));
		// By the time the skid is heard, the car has come from x 12 to below 7.2, which is closer
		// to the rex at 0.
		Assert.True(karo.position.x < 7.2f);
		Assert.True(Host.until(() => kolo.constraints == RigidbodyConstraints2D.FreezeRotation, 2));
		karo.GetComponent<Rigidbody2D>().velocity = Vector2.zero; // locked wheels stop it
		Host.seconds(0.6f);
		GameObject p = najdi("pankovia/panko_1");
		panko_controller pc = p.GetComponent<panko_controller>();
		Assert.True(pc.enabled && p.GetComponent<Rigidbody2D>().simulated);
		Assert.Equal(1, p.GetComponent<nastav_panka_skript>().typ_zbran);
		// Until the policeman walks away, pc.policecar_karo still points at the car body; the test
		// then waits for it to be cleared and for the policeman to be more than 2.5 units from the
		// body.
		Assert.Same(karo.gameObject, pc.policecar_karo);
		Assert.True(Host.until(() => pc.policecar_karo == null, 2));
		Assert.True(Mathf.Abs(p.transform.position.x - karo.position.x) > 2.5f);
		ok();
	}

	[Fact]
	public void helicopter_lands_by_the_rex_and_lets_people_out()
	{
		level(4, () =>
		{
			auto_builder.auto("heli", new Vector3(20, 15, 0), 1, typeof(heli_skript));
			panko_builder.panko("auto_heli/pasazieri/panko_1", new Vector3(20, 15, 0), 1).SetActive(false);
		});
		Transform karo = najdi("heli/karoseria").transform;
		Rigidbody2D rb = karo.GetComponent<Rigidbody2D>();
		rb.gravityScale = 1f; rb.mass = 50f;
		karo.rotation = Quaternion.Euler(0, 0, 20);
		Host.seconds(1f);
		// Even with gravity 1 and tilted 20 degrees, the helicopter holds at y 15 while the rex is
		// far away at x 0.
		Assert.Equal(15f, karo.position.y, 3);
		najdi("trex").transform.position = new Vector3(8, 0, 0); // the rex walks up
		float vy = 0;
		// vy keeps the lowest vertical speed seen on the way down, so the range check below covers
		// the whole descent and not only its last frame.
		Assert.True(Host.until(() => { vy = Mathf.Min(vy, rb.velocity.y); return karo.position.y < 1; }, 15));
		Assert.InRange(vy, -2.5f, -1.5f);
		Assert.InRange(Mathf.DeltaAngle(0, karo.eulerAngles.z), -3f, 3f);
		rb.velocity = Vector2.zero; rb.gravityScale = 0f; // the ground holds it
		Host.seconds(0.4f);
		// The passenger is still absent 0.4 s after landing and appears 0.2 s later, standing
		// between y 0 and 1.
		Assert.Null(najdi("pankovia/panko_1"));
		Host.seconds(0.2f);
		Assert.InRange(najdi("pankovia/panko_1").transform.position.y, 0f, 1f);
		ok();
	}

	// level 4 with a tank at x: its body
	static Transform tank(float x)
	{
		level(4, () => auto_builder.vyzbroj(auto_builder.auto("tank01", new Vector3(x, 0, 0), 1, typeof(tank_skript))));
		return najdi("tank01/karoseria").transform;
	}

	// shots fired so far: each leaves its muzzle flash in bordel
	static int vystrely() => najdi("bordel").transform.Cast<Transform>().Count(t => t.name == "vybuch_moj_velmi_maly2_kopia_zdroje");

	[Fact]
	public void tank_drives_at_the_rex_and_fires_at_each_crossing()
	{
		// The barrel sits under the body as farba01/tank_hlava/delo01, and its z angle shows the
		// aim.
		Transform karo = tank(12), rex = najdi("trex").transform, delo = karo.Find("farba01/tank_hlava/delo01");
		dino_controller dc = rex.GetComponent<dino_controller>();
		Host.seconds(0.5f);
		Assert.Equal(12f, karo.position.x, 3); // asleep
		// The tank at 12 and the rex at 5 are 7 apart; moving the rex from 0 takes it across x 10.
		rex.position = new Vector3(5, 0, 0); // 7 units: it wakes, and the rex crossed 10
		Host.seconds(0.7f);
		Assert.InRange(Mathf.DeltaAngle(0, delo.localEulerAngles.z), 3f, 10f); // the barrel sweeps up
		Assert.Equal(12f, karo.position.x, 3);
		rex.position = new Vector3(11, 0, 0); // into the stopped (stunned) tank: no harm
		Host.frames(2);
		// At that point the rex's life is still the full 100.
		Assert.Equal(100f, dc.zivot);
		rex.position = new Vector3(5, 0, 0);
		Host.seconds(2.5f);
		Assert.Equal(3, vystrely());
		Assert.True(Host.until(() => karo.position.x < rex.position.x, 5)); // drives through the rex
		Host.frames(2);
		// Being driven through costs the rex 20 of its 100 life.
		Assert.Equal(80f, dc.zivot);
		Assert.True(Host.until(() => karo.Find("farba01").localScale.x < 0, 10)); // turned 20 past the rex
		Assert.True(Host.until(() => vystrely() > 3, 15)); // back, stopped at the crossing and fired
		// On its way back the tank stops and fires 8 to 10 units short of the rex.
		Assert.InRange(rex.position.x - karo.position.x, 8f, 10f);
		ok();
	}

	[Fact]
	public void megatank_boss_fires_salvos_lobs_bombs_and_ends_the_level()
	{
		const string b = "Canvas/scalovacka/bossbar";
		level(5, () =>
		{
			GameObject m = auto_builder.auto("megatank", new Vector3(12, 0, 0), 1, typeof(megatank_skript));
			auto_builder.vyzbroj(m);
			m.transform.Find("karoseria").GetComponent<Rigidbody2D>().mass = 40f;
			uroven.o(b, typeof(bar3_skript), typeof(boss_bar_skript)).GetComponent<boss_bar_skript>().auto_skript = m.GetComponent<auto_skript>();
			uroven.o(b + "/vrch", typeof(Image)).GetComponent<RectTransform>().sizeDelta = new Vector2(200, 20);
		}, v => { v.level_eaten = false; v.level_destroyed = true; v.boss_level = true; });
		Transform karo = najdi("megatank/karoseria").transform, rex = najdi("trex").transform;
		dino_controller dc = rex.GetComponent<dino_controller>();
		Host.seconds(1.3f);
		Assert.Equal(-42.8f, hra.pos(b).y, 2); // the boss bar slid in
		rex.position = new Vector3(5, 0, 0); // walks up past 10
		Host.frames(2);
		Assert.True(karo.Find("farba01/zabrana").gameObject.activeSelf);
		Host.seconds(5.2f);
		// The first stop fires a salvo of 4; the count reaches 8 after the second stop and 11 once
		// the bombs have been lobbed.
		Assert.Equal(4, vystrely());
		Assert.True(Host.until(() => dc.zivot < 100, 5)); // it drives through the rex
		Assert.True(Host.until(() => vystrely() == 8, 20)); // back: another salvo
		Assert.True(Host.until(() => najdi("bordel/bomba(Clone)") != null, 30)); // the third stop lobs bombs
		Host.seconds(3.5f);
		Transform[] bomby = najdi("bordel").transform.Cast<Transform>().Where(t => t.name == "bomba(Clone)").ToArray();
		Assert.Equal(3, bomby.Length);
		// Each of the 3 bombs carries a "zavazie" body thrown upward at 8 or more.
		Assert.True(bomby.All(t => t.Find("zavazie").GetComponent<Rigidbody2D>().velocity.y >= 8));
		Assert.Equal(11, vystrely());

		auto_skript aus = karo.parent.GetComponent<auto_skript>();
		aus.zivot = 40; // hits of the rex's weapons
		Host.frames(2);
		// With the boss at life 40, the top of the bar is 80 wide out of 200.
		Assert.Equal(80f, c<RectTransform>(b + "/vrch").sizeDelta.x, 2);
		aus.zivot = 0;
		Assert.True(Host.until(() => najdi("Canvas/well_done") != null, 2));
		Assert.Equal(1, _game.pocet_destroyed);
		ok();
	}

	[Fact]
	public void cars_take_colours_in_turn_and_count_the_kinds_into_the_quota()
	{
		string[] auta = { "auto_a", "auto_b", "auto_c", "auto_d", "auto_e" };
		level(4, () => // level 4 starts the colours at 1
		{
			foreach (string n in auta.Concat(new[] { "tank_maly", "bulldozer01", "teplaren_samostrel", "transporter01" }))
				auto_builder.auto(n, new Vector3(30, 0, 0));
			// auto_e is forced to colour 2; the assertions below show the forced colour does not
			// move the turn on.
			c<auto_skript>("auto_e").vynutena_farba = 2;
			auto_builder.auto("monster01", new Vector3(30, 35, 0)); // above border_top
		});
		Host.frames(2);
		// farba returns whichever of farba01, farba02 or farba03 exists; Single throws unless
		// exactly one does.
		int farba(string n) => new[] { 1, 2, 3 }.Single(i => najdi(n + "/karoseria/farba0" + i) != null);
		// Starting at 1 on level 4, the colours go 1, 2, 3, 1, and then auto_e shows its forced 2.
		Assert.Equal(new[] { 1, 2, 3, 1, 2 }, auta.Select(farba));
		// tank_maly gets 2, the turn that follows auto_d's 1, because auto_e's forced colour did
		// not advance the turn.
		Assert.Equal(2, farba("tank_maly")); // the forced colour took no turn
		Assert.Equal(2, _game.to_destroy);

		c<Rigidbody2D>("auto_a/karoseria").velocity = new Vector2(5, 0);
		Host.frames(2);
		// At speed 5 the engine pitch is 1.3.
		Assert.Equal(1.3f, c<AudioSource>("auto_a/karoseria/motor").pitch, 3); // pitch by speed

		foreach (string n in new[] { "auto_b", "transporter01", "tank_maly" }) c<auto_skript>(n).zivot = 0;
		c<pasazieri_skript>("auto_auto_c/pasazieri").vypusti_pasazierov(false); // nobody inside: nobody out
		Host.frames(2);
		// Three vehicles are set to zero life, but the destroyed count reaches only 2, the same as
		// to_destroy.
		Assert.Equal(2, _game.pocet_destroyed);
		Assert.Equal(0, najdi("pankovia").transform.childCount);
		ok();
	}

	[Fact]
	public void a_stomp_or_the_crusher_ends_a_car()
	{
		level(4, () =>
		{
			auto_builder.auto("auto01", new Vector3(20, 0, 0));
			auto_builder.auto("auto02", new Vector3(40, 0, 0));
			uroven.o("lis", typeof(BoxCollider2D), typeof(nicitel_skript)).transform.position = new Vector3(40, 3, 0);
		});
		Host.frames(2);
		c<dino_controller>("trex").je_v_skoku = true; // the rex's jump (the jump key sets it)
		// The heel detector sits on the rex's right toes; putting it 0.5 above the car at x 20
		// while the rex is mid-jump counts as landing on that car.
		najdi("trex/trex_anim/iks/r_foot_ik/r_toes_ik/detektor_pata").transform.position = new Vector3(20, 0.5f, 0); // lands on the car
		Host.frames(3);
		Assert.Null(najdi("auto_auto01/auto01"));

		// The crusher "lis" hangs at x 40, y 3, right above auto02, so throwing the car up sends
		// it into the crusher.
		c<Rigidbody2D>("auto02/karoseria").velocity = new Vector2(0, 10); // thrown up into the crusher
		Host.frames(20);
		Assert.Null(najdi("auto_auto02/auto02"));
		ok();
	}

	[Fact]
	public void tank_wakes_near_drives_without_a_crossing_and_brakes_by_a_dead_rex()
	{
		Transform karo = tank(9), rex = najdi("trex").transform;
		Rigidbody2D rb = karo.GetComponent<Rigidbody2D>();
		Host.seconds(0.5f);
		Assert.Equal(9f, karo.position.x, 3); // 9 units: asleep
		// The tank at 9 and the rex at 2 are 7 apart, but the rex never crossed x 10, so the tank
		// drives at it without stopping to fire.
		rex.position = new Vector3(2, 0, 0); // 7 units, but never crossed 10: it drives, no shots
		Host.seconds(0.5f);
		Assert.True(rb.velocity.x < -1);
		Assert.Equal(0, vystrely());
		Assert.True(Host.until(() => Mathf.Abs(karo.position.x - rex.position.x) < 1.5f, 5));
		rex.GetComponent<dino_controller>().zivot = 0; // the rex dies under it
		Host.frames(10);
		// Once the rex dies, the tank is marked ochromeny and brakes to almost no horizontal speed
		// within 10 frames.
		Assert.True(karo.parent.GetComponent<tank_skript>().ochromeny);
		Assert.InRange(rb.velocity.x, -0.5f, 0.5f);
		ok();
	}
}
