// The rex's weapons and the bullets, on the level of zbrane_builder.cs.
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponTests
{
	public WeaponTests() { hra.nova(); }

	static vytvor_strely_skript pool() => GameObject.Find("strely").GetComponent<vytvor_strely_skript>();
	static GameObject[] letiace() => pool().strely_list.Where(s => s.activeSelf).ToArray();
	// the barrel's angle toward a point, turned half round when the rex faces left
	static float uhol(Transform ciel, Transform hlaven, dino_controller dc)
	{
		Vector3 k = ciel.position - hlaven.position;
		// Mathf.Repeat brings the angle into 0 to 360, the range eulerAngles.z reports.
		return Mathf.Repeat(Mathf.Atan2(k.y, k.x) * Mathf.Rad2Deg + (dc.facing_right ? 0 : 180), 360);
	}
	static bool na_bokoch(string zbran) => GameObject.Find("trex/trex_anim/hips").transform.Find(zbran).gameObject.activeSelf;
	/// <summary>
	/// Only icons 1 to 5 are counted.
	/// </summary>
	static int ikony() => Enumerable.Range(1, 5).Count(i => GameObject.Find("rocketbar/polozka0" + i) != null);
	/// <summary>
	/// Press and release, two frames each, so both edges are seen.
	/// </summary>
	static void klik() { zbrane.btn2(TouchPhase.Began); Host.frames(2); zbrane.btn2(TouchPhase.Ended); Host.frames(2); }
	static void bez_chyb() => Assert.Empty(Host.exceptions);

	[Fact]
	public void minigun_spins_up_fires_from_three_muzzles_and_aims()
	{
		dino_controller dc = zbrane.postav(2, "minigun 100");
		Host.frames(2);
		Transform hlaven = GameObject.Find("minigun/hlaven").transform;
		SpriteRenderer muzzle = hlaven.Find("muzzle").GetComponent<SpriteRenderer>();
		Assert.Equal(uhol(GameObject.Find("kukatko").transform, hlaven, dc), hlaven.rotation.eulerAngles.z, 1);

		zbrane.btn2(TouchPhase.Began);
		Host.seconds(0.5f);
		// 100 rounds, none fired in the first 0.5 s of spin-up.
		Assert.Equal(100, dc.pocet_striel_minigun); // still spinning up
		Assert.True(zbrane.zvuk("minigun_start").isPlaying);
		Assert.False(muzzle.enabled);
		Host.seconds(0.8f);
		Assert.True(zbrane.zvuk("minigun_loop").isPlaying);
		Vector3 s1 = muzzle.transform.localScale; Host.seconds(0.3f);
		Assert.True(muzzle.enabled);
		Assert.NotEqual(s1, muzzle.transform.localScale); // the flash flickers
		// Flying bullets come from all three muzzles.
		Assert.Equal(new[] { "ustie1", "ustie2", "ustie3" }, letiace().Select(s => s.GetComponent<strela_skript>().hlaven.name).Distinct().OrderBy(n => n));

		zbrane.btn2(TouchPhase.Ended);
		Host.frames(2);
		int zostalo = dc.pocet_striel_minigun;
		Assert.False(zbrane.zvuk("minigun_loop").isPlaying || muzzle.enabled);
		Host.seconds(0.5f);
		// The count stays the same after the release: nothing fires.
		Assert.Equal(zostalo, dc.pocet_striel_minigun);
		dc.zivot = 0; // dead: the barrel turns to the eye
		Host.seconds(0.5f);
		Assert.Equal(uhol(dc.oko.transform, hlaven, dc), hlaven.rotation.eulerAngles.z, 1);
		bez_chyb();
	}

	[Fact]
	public void lasergun_fires_laser_bullets_from_three_muzzles_at_its_rate()
	{
		dino_controller dc = zbrane.postav(2, "lasergun 40");
		Host.frames(2);
		zbrane.btn2(TouchPhase.Began);
		zbrane.huba("huba_otvorena"); // otvor_hubu: the controller opens the mouth
		Host.seconds(1f);
		int vystrelene = 40 - dc.pocet_striel_lasergun;
		// 0.9 s of open mouth at one shot per 0.08 s is about 11; 9 to 12 allows for frame timing.
		Assert.InRange(vystrelene, 9, 12); // one each 0.08 s once the mouth is open 0.1 s
		Assert.True(zbrane.zvuk("strela_laser01").isPlaying);
		Assert.All(letiace(), s => Assert.Equal(12, s.GetComponent<strela_skript>().typ_strely));
		Assert.Equal(3, letiace().Select(s => s.GetComponent<strela_skript>().hlaven).Distinct().Count());
		Transform hlaven = GameObject.Find("lasergun/hlaven").transform;
		bool zablesk() => new[] { 1, 2, 3 }.Any(i => hlaven.Find("muzzle" + i).GetComponent<SpriteRenderer>().enabled);
		Assert.True(zablesk());
		zbrane.btn2(TouchPhase.Ended);
		Host.seconds(0.3f);
		Assert.False(zablesk()); // the flash fades
		Assert.Equal(40 - vystrelene, dc.pocet_striel_lasergun); // no more after the release
		bez_chyb();
	}

	[Fact]
	public void rocketgun_fires_a_guided_rocket_on_release_that_kills_the_person()
	{
		dino_controller dc = zbrane.postav(2, "rocketgun 2");
		panko_controller panko = zbrane.panko(new Vector3(14, 4, 0));
		Host.seconds(1f); // Time.time counts from the start: a second before the first shot
		Assert.Equal(2, ikony());
		zbrane.btn2(TouchPhase.Began);
		Host.seconds(0.5f);
		Assert.Null(GameObject.Find("raketa01(Clone)")); // nothing while held
		zbrane.btn2(TouchPhase.Ended);
		Host.frames(2);
		GameObject raketa = GameObject.Find("raketa01(Clone)");
		// One rocket and one icon left.
		Assert.Equal((1, 1), (dc.pocet_rakiet, ikony()));
		klik();
		// A second press within a second of the first shot fires nothing.
		Assert.Equal(1, dc.pocet_rakiet); // at most one a second
		float uhol = raketa.transform.eulerAngles.z;
		Assert.True(Host.until(() => panko.zivot == 0, 3));
		Assert.True(raketa.transform.eulerAngles.z > uhol + 2); // it turned up to the person before the hit
		Assert.True(raketa.transform.Find("vybuch_moj").gameObject.activeSelf);
		bez_chyb();
	}

	[Fact]
	public void weapon_bars_ammo_box_and_the_empty_weapon_dropping_off()
	{
		dino_controller dc = zbrane.postav(2, "rocketgun 3", "minigun 10");
		GameObject box = zbrane.ammobox("minigun", 5);
		Host.seconds(1.5f);
		Vector2 ammobar() => hra.pos("scalovacka/ammobar");
		Assert.Equal((true, false), (na_bokoch("minigun"), na_bokoch("rocketgun"))); // the last entry is in hand
		Assert.Equal(0, hra.pos("scalovacka/rocketbar").y, 1);
		// The ammo bar sits 45 below the rocket bar.
		Assert.Equal(-45, ammobar().y, 1); // stacked under the rocket bar
		Assert.Equal(3, ikony());

		// the rex bites the ammo box and swallows it: +5 rounds
		void zjedz(GameObject box)
		{
			box.SetActive(true);
			zbrane.btn2(TouchPhase.Began); zbrane.huba("huba_otvorena"); Host.frames(3); // otvor_hubu: the mouth opens
			zbrane.btn2(TouchPhase.Ended); zbrane.huba("huba_zatvorena"); Host.frames(3); // and snaps shut
			zbrane.huba("huba_predmet"); // goto_huba_predmet: the box in the mouth
			Assert.False(box.activeSelf);
			Host.seconds(0.4f);
			klik();
			zbrane.huba("huba_zatvorena"); // after goto_huba_zozratie_predmetu
			Host.seconds(1f);
		}
		zjedz(box);
		// 10 + 5 rounds.
		Assert.Equal(new[] { "rocketgun 3", "minigun 15" }, dc.weapon_bary_string);

		// firing empties the minigun, the bar follows; at 0 it drops off, the rocketgun takes over
		zbrane.btn2(TouchPhase.Began);
		Assert.True(Host.until(() => dc.pocet_striel_minigun < 8, 3));
		Host.frames(1);
		// The bar shows the percent left of 15; with 7 left, 46.7.
		Assert.Equal(100f * dc.pocet_striel_minigun / 15, GameObject.Find("scalovacka/ammobar").GetComponent<bar3_skript>().hodnota, 1);
		Assert.True(Host.until(() => dc.zbran_rex == "rocketgun", 3));
		zbrane.btn2(TouchPhase.Ended);
		Host.seconds(1.5f);
		Assert.NotNull(GameObject.Find("bordel/minigun(Clone)"));
		Assert.Equal((false, true), (na_bokoch("minigun"), na_bokoch("rocketgun")));
		// y 100 is off the screen.
		Assert.Equal(100, ammobar().y, 1); // the empty bar leaves

		// a rocket fired, then a minigun box: the rockets left stay as they are
		klik();
		Assert.Equal(2, dc.pocet_rakiet);
		zjedz(zbrane.ammobox("minigun", 5));
		// The rocketgun shows 3 - 1 = 2; the minigun comes back with only the box's 5.
		Assert.Equal(new[] { "rocketgun 2", "minigun 5" }, dc.weapon_bary_string);
		Assert.Equal((2, 5), (dc.pocet_rakiet, dc.pocet_striel_minigun));
		bez_chyb();
	}

	[Fact]
	public void flamethrower_burns_the_person_who_dies_burnt()
	{
		dino_controller dc = zbrane.postav(1, "firegun 200");
		panko_controller panko = zbrane.panko(new Vector3(4, 0, 0));
		Host.seconds(1f);
		zbrane.btn2(TouchPhase.Began); // the touch is mouse button 0 too
		Host.seconds(0.5f);
		Assert.Equal(200, dc.pocet_striel_firegun); // the jaw is shut: no flames
		zbrane.huba("huba_otvorena"); // otvor_hubu: the controller opens the jaw
		Host.seconds(1f);
		// 200 minus 15 to 25 flames in a second.
		Assert.InRange(dc.pocet_striel_firegun, 175, 185);
		Assert.True(zbrane.zvuk("nitro_loop").isPlaying);
		Assert.All(letiace(), s => Assert.Equal(13, s.GetComponent<strela_skript>().typ_strely));
		Assert.True(panko.zivot < 100);
		ParticleSystem plamene = panko.flames.GetComponent<ParticleSystem>();
		Assert.True(plamene.isPlaying);
		Host.seconds(1.5f);
		// The hint has moved up to y 100, off the screen.
		Assert.Equal(100, hra.pos("firebar/info").y, 1); // the hint leaves after the first use

		// knocked down (ragdoll2): the flames follow the torso; it burns to death
		Transform torso = Host.make("bordel/ragdoll2/torso_ragdoll", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(target_skript)).transform;
		torso.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
		torso.GetComponent<target_skript>().target = panko.transform;
		torso.position = new Vector3(3, 0.5f, 0);
		panko.transform.position = new Vector3(30, 0, 0);
		panko.ragdoll2 = torso.parent.gameObject;
		Host.frames(1);
		// The flames follow the torso, 0.25 above it.
		Assert.Equal((Vector2)torso.position + new Vector2(0, 0.25f), (Vector2)plamene.transform.position);
		Assert.True(Host.until(() => panko.zivot <= 0, 6));
		Assert.True(panko.smrt_uhorenim);
		Host.release(KeyCode.Mouse0);
		Host.frames(2);
		Assert.False(zbrane.zvuk("nitro_loop").isPlaying);
		bez_chyb();
	}

	[Fact]
	public void bullets_from_the_pool_hit_people_vehicles_wood_ground_and_the_rex()
	{
		dino_controller dc = zbrane.postav(2);
		GameObject panko = panko_builder.panko("pankovia/panko01", new Vector3(4, 3.5f, 0), 0);
		auto_skript auto = zbrane.auto(new Vector3(4, -3, 0));
		GameObject bedna = Host.make("objekty/bedna_drevena", typeof(Rigidbody2D), typeof(PolygonCollider2D), typeof(SpriteRenderer), typeof(rozbitie));
		bedna.tag = "drevo"; bedna.GetComponent<Rigidbody2D>().gravityScale = 0; bedna.transform.position = new Vector3(-4, 2, 0);
		Host.make("objekty/bedna_drevena/TrailsWhite", typeof(ParticleSystem));
		Host.make("objekty/bedna_drevena/crepiny_drevo").SetActive(false);
		GameObject zem = Host.make("objekty/zem", typeof(BoxCollider2D));
		zem.tag = "poda"; zem.transform.position = new Vector3(-4, -3.5f, 0);
		Transform ustie = Host.make("objekty/hlaven/ustie").transform; // a gun's muzzle (its parent has the sprite)
		Host.make("objekty/hlaven", typeof(SpriteRenderer));
		Host.frames(2);
		vytvor_strely_skript pool = WeaponTests.pool();
		// The pool holds 51 bullets once the pattern object is gone.
		Assert.Equal(51, pool.strely_list.Count);
		Assert.Null(GameObject.Find("strely/strela")); // the pattern goes
		void strel(float x, float y, float uhol, bool moja, int typ = 11)
		{
			ustie.position = new Vector3(x, y, 0); ustie.rotation = Quaternion.Euler(0, 0, uhol);
			GameObject najstarsia = pool.strely_list[0];
			pool.vypusti_strelu(ustie.gameObject, typ, moja, Vector2.zero, 1f);
			// The pool reuses its oldest bullet and moves it to the end of the list.
			Assert.Same(najstarsia, pool.strely_list.Last()); // the oldest bullet flies, then goes last
			Host.seconds(0.3f);
		}
		bool hra_sa(string co) => pool.strely_list.Last().transform.Find(co).GetComponent<ParticleSystem>().isPlaying;

		strel(2, 3.5f, 0, true);
		// 100 - 10.
		Assert.Equal(90, panko.GetComponent<panko_controller>().zivot, 1); // 10 a bullet
		Assert.True(hra_sa("blood"));
		strel(1, -3, 0, true);
		Assert.Equal(90, auto.zivot, 1);
		Assert.True(hra_sa("iskra")); // sparks
		strel(-2, -3.5f, 180, true);
		Assert.True(hra_sa("prach_sud")); // dust on the ground
		strel(-2, 2, 180, true);
		// 100 - 20.
		Assert.Equal(80, bedna.GetComponent<rozbitie>().zivot, 1); // 20 a bullet
		// Four more hits of 20 take the crate from 80 to 0.
		for (int i = 0; i < 4; i++) strel(-2, 2, 180, true);
		Assert.True(GameObject.Find("objekty/bedna_drevena/crepiny_drevo").activeSelf); // broken at 0
		strel(3, 0, 180, false, 1);
		Assert.Equal(90, dc.zivot, 1); // an enemy bullet hurts the rex
		pool.vypusti_raketu(ustie.gameObject, 2, false, Vector2.zero, false);
		Assert.True(Host.until(() => dc.zivot < 90, 3));
		// The rocket takes 20: from 90 to 70.
		Assert.Equal(70, dc.zivot, 1); // an enemy rocket too
		Host.seconds(2.5f);
		// After 2.5 s no bullet is active.
		Assert.Empty(letiace()); // spent bullets back in the pool
		bez_chyb();
	}

	[Fact]
	public void rocket_targets_helicopter_before_person_before_car_and_the_last_rocket_drops_the_gun()
	{
		dino_controller dc = zbrane.postav(2, "rocketgun 1");
		Vector3 tam = new Vector3(5, -4.5f, 0);
		GameObject auto = zbrane.auto(tam).transform.Find("karoseria").gameObject, panko = zbrane.panko(tam).gameObject;
		GameObject heli = Host.make("objekty/heli01/karoseria", typeof(BoxCollider2D));
		heli.transform.position = tam;
		// All off at first; they are switched on one by one to check which one the rocket picks.
		foreach (GameObject g in new[] { auto.transform.parent.gameObject, panko, heli }) g.SetActive(false);
		Host.seconds(1f);
		klik();
		detektor_raketa det = GameObject.Find("raketa01(Clone)/detektor_raketa").GetComponent<detektor_raketa>();
		foreach (GameObject g in new[] { auto, panko, heli }) // a person before a car, a helicopter before all
		{
			(g == auto ? g.transform.parent.gameObject : g).SetActive(true); Host.frames(1);
			Assert.Same(g, det.target);
		}
		Host.seconds(1.5f);
		Assert.Equal("none", dc.zbran_rex); // the empty rocketgun drops off
		Assert.NotNull(GameObject.Find("bordel/rocketgun(Clone)"));
		klik();
		// Only the first rocket exists.
		Assert.Single(Object.FindObjectsOfType<raketa_skript>()); // no rocket left: nothing more flies
		bez_chyb();
	}
}
