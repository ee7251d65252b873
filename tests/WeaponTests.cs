// Jobs J19–J24: the rex's weapons and the bullets, run on the level built in code (zbrane_builder.cs).
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponTests
{
	public WeaponTests() { hra.nova(); }

	static vytvor_strely_skript pool() => GameObject.Find("strely").GetComponent<vytvor_strely_skript>();
	static GameObject[] letiace() => pool().strely_list.Where(s => s.activeSelf).ToArray();
	/// <summary>The barrel's angle toward a point, turned half round when the rex faces left.</summary>
	static float uhol(Transform ciel, Transform hlaven, dino_controller dc)
	{
		Vector3 k = ciel.position - hlaven.position;
		return Mathf.Repeat(Mathf.Atan2(k.y, k.x) * Mathf.Rad2Deg + (dc.facing_right ? 0 : 180), 360);
	}
	static void bez_chyb() { foreach (var e in Host.exceptions) System.Console.WriteLine(e); Assert.Empty(Host.exceptions); }

	[Fact]
	public void minigun_spins_up_fires_from_three_muzzles_and_aims()
	{
		dino_controller dc = zbrane.postav(2, "minigun 100");
		zbrane.huba("huba_zatvorena"); // the head controller's first state
		Host.frames(2);
		Transform hlaven = GameObject.Find("trex/trex_anim/hips/minigun/hlaven").transform;
		GameObject muzzle = hlaven.Find("muzzle").gameObject;
		Assert.Equal("minigun", dc.zbran_rex);
		Assert.True(hlaven.parent.gameObject.activeSelf);
		Assert.Equal(uhol(GameObject.Find("kukatko").transform, hlaven, dc), hlaven.rotation.eulerAngles.z, 1);

		zbrane.btn2(TouchPhase.Began);
		Host.seconds(0.5f);
		Assert.Equal(100, dc.pocet_striel_minigun); // still spinning up
		Assert.True(zbrane.zvuk("minigun_start").isPlaying);
		Assert.False(muzzle.GetComponent<SpriteRenderer>().enabled);
		Host.seconds(0.8f);
		Assert.True(zbrane.zvuk("minigun_loop").isPlaying);
		Assert.True(dc.pocet_striel_minigun < 95);
		Vector3 s1 = muzzle.transform.localScale; Host.seconds(0.3f);
		Assert.True(muzzle.GetComponent<SpriteRenderer>().enabled);
		Assert.NotEqual(s1, muzzle.transform.localScale); // the flash flickers
		var ustia = letiace().Select(s => s.GetComponent<strela_skript>().hlaven.name).Distinct().OrderBy(n => n);
		Assert.Equal(new[] { "ustie1", "ustie2", "ustie3" }, ustia);
		Assert.Equal(dc.pocet_striel_minigun, GameObject.Find("Canvas/scalovacka/ammobar").GetComponent<bar3_skript>().hodnota, 1);

		zbrane.btn2(TouchPhase.Ended);
		Host.frames(2);
		int zostalo = dc.pocet_striel_minigun;
		Assert.False(zbrane.zvuk("minigun_loop").isPlaying);
		Assert.False(muzzle.GetComponent<SpriteRenderer>().enabled);
		Host.seconds(0.5f);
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
		zbrane.huba("huba_zatvorena");
		Host.frames(2);
		Assert.Equal("lasergun", dc.zbran_rex);
		zbrane.btn2(TouchPhase.Began);
		zbrane.huba("huba_otvorena"); // otvor_hubu is set: the controller opens the mouth
		Host.seconds(1f);
		int vystrelene = 40 - dc.pocet_striel_lasergun;
		Assert.InRange(vystrelene, 9, 12); // one each 0.08 s once the mouth is open 0.1 s
		Assert.True(zbrane.zvuk("strela_laser01").isPlaying);
		Assert.All(letiace(), s => Assert.Equal(12, s.GetComponent<strela_skript>().typ_strely));
		Assert.Equal(3, letiace().Select(s => s.GetComponent<strela_skript>().hlaven).Distinct().Count());
		Transform hlaven = GameObject.Find("trex/trex_anim/hips/lasergun/hlaven").transform;
		Assert.Contains(new[] { 1, 2, 3 }, i => hlaven.Find("muzzle" + i).GetComponent<SpriteRenderer>().enabled);
		zbrane.btn2(TouchPhase.Ended);
		Host.seconds(0.3f);
		Assert.DoesNotContain(new[] { 1, 2, 3 }, i => hlaven.Find("muzzle" + i).GetComponent<SpriteRenderer>().enabled); // the flash fades
		Assert.Equal(40 - vystrelene, dc.pocet_striel_lasergun); // no more after the release
		bez_chyb();
	}

	[Fact]
	public void rocketgun_fires_a_guided_rocket_on_release_that_kills_the_person()
	{
		dino_controller dc = zbrane.postav(2, "rocketgun 2");
		zbrane.huba("huba_zatvorena");
		panko_controller panko = zbrane.panko(new Vector3(14, 4, 0));
		Host.seconds(1f); // Time.time counts from the game's start: a second passes before the first shot
		var bar = GameObject.Find("Canvas/scalovacka/rocketbar").transform;
		int ikony() => Enumerable.Range(1, 5).Count(i => bar.Find("polozka0" + i).gameObject.activeSelf);
		Assert.Equal(2, ikony());
		zbrane.btn2(TouchPhase.Began);
		Host.seconds(0.5f);
		Assert.Null(GameObject.Find("raketa01(Clone)")); // nothing while held
		zbrane.btn2(TouchPhase.Ended);
		Host.frames(2);
		GameObject raketa = GameObject.Find("raketa01(Clone)");
		Assert.NotNull(raketa);
		Assert.Equal(1, dc.pocet_rakiet);
		Assert.Equal(1, ikony());
		zbrane.btn2(TouchPhase.Began); Host.frames(2); zbrane.btn2(TouchPhase.Ended); Host.frames(2);
		Assert.Equal(1, dc.pocet_rakiet); // at most one a second
		Assert.True(Host.until(() => panko.zivot == 0, 3));
		Assert.Equal(panko.gameObject, raketa.transform.Find("detektor_raketa").GetComponent<detektor_raketa>().target);
		Assert.True(raketa.transform.Find("vybuch_moj").gameObject.activeSelf);
		Assert.False(raketa.GetComponent<raketa_skript>().v_pohybe);
		bez_chyb();
	}

	[Fact]
	public void weapon_bars_ammo_box_and_the_empty_weapon_dropping_off()
	{
		dino_controller dc = zbrane.postav(2, "rocketgun 3", "minigun 10");
		zbrane.huba("huba_zatvorena");
		GameObject box = zbrane.ammobox("minigun", 5);
		Host.seconds(1.5f);
		RectTransform ammobar = GameObject.Find("Canvas/scalovacka/ammobar").GetComponent<RectTransform>();
		RectTransform rocketbar = GameObject.Find("Canvas/scalovacka/rocketbar").GetComponent<RectTransform>();
		Assert.Equal("minigun", dc.zbran_rex); // the last entry is in hand
		Transform hips = GameObject.Find("trex/trex_anim/hips").transform;
		Assert.True(hips.Find("minigun").gameObject.activeSelf);
		Assert.False(hips.Find("rocketgun").gameObject.activeSelf);
		Assert.Equal(0, rocketbar.anchoredPosition.y, 1);
		Assert.Equal(-45, ammobar.anchoredPosition.y, 1); // stacked under the rocket bar
		Assert.Equal(3, Enumerable.Range(1, 5).Count(i => rocketbar.Find("polozka0" + i).gameObject.activeSelf));

		// the rex bites the ammo box and swallows it: +5 rounds
		box.SetActive(true);
		zbrane.btn2(TouchPhase.Began); zbrane.huba("huba_otvorena"); Host.frames(3); // otvor_hubu: the mouth opens
		zbrane.btn2(TouchPhase.Ended); zbrane.huba("huba_zatvorena"); Host.frames(3); // and snaps shut
		zbrane.huba("huba_predmet"); // goto_huba_predmet set: the controller shows the box in the mouth
		Assert.False(box.activeSelf);
		Host.seconds(0.4f);
		zbrane.btn2(TouchPhase.Began); Host.frames(2);
		zbrane.btn2(TouchPhase.Ended); Host.frames(2);
		zbrane.huba("huba_zatvorena"); // after goto_huba_zozratie_predmetu
		Host.seconds(1f);
		Assert.Equal(15, dc.pocet_striel_minigun);
		Assert.Equal(new[] { "rocketgun 3", "minigun 15" }, dc.weapon_bary_string);

		// firing the minigun empties it; the bar follows; at 0 it drops into bordel and the rocketgun takes over
		zbrane.btn2(TouchPhase.Began);
		Assert.True(Host.until(() => dc.pocet_striel_minigun < 8, 3));
		Host.frames(1);
		Assert.Equal(100f * dc.pocet_striel_minigun / 15, GameObject.Find("Canvas/scalovacka/ammobar").GetComponent<bar3_skript>().hodnota, 1);
		Assert.True(Host.until(() => dc.zbran_rex == "rocketgun", 3));
		zbrane.btn2(TouchPhase.Ended);
		Host.seconds(1.5f);
		Assert.Equal(new[] { "rocketgun 3" }, dc.weapon_bary_string);
		Assert.NotNull(GameObject.Find("bordel").transform.Find("minigun(Clone)"));
		Assert.False(hips.Find("minigun").gameObject.activeSelf);
		Assert.True(hips.Find("rocketgun").gameObject.activeSelf);
		Assert.Equal(100, ammobar.anchoredPosition.y, 1); // the empty bar leaves
		bez_chyb();
	}

	[Fact]
	public void flamethrower_burns_the_person_who_dies_burnt()
	{
		dino_controller dc = zbrane.postav(1, "firegun 200");
		zbrane.huba("huba_zatvorena");
		panko_controller panko = zbrane.panko(new Vector3(4, 0, 0));
		Host.seconds(1f);
		RectTransform hint = GameObject.Find("Canvas/scalovacka/firebar/info").GetComponent<RectTransform>();
		Assert.Equal(0, hint.anchoredPosition.y, 1);
		Host.press(KeyCode.Mouse0);
		Host.seconds(0.5f);
		Assert.Equal(200, dc.pocet_striel_firegun); // the jaw is shut: no flames
		zbrane.btn2(TouchPhase.Began);
		zbrane.huba("huba_otvorena"); // otvor_hubu: the controller opens the jaw
		Host.seconds(1f);
		Assert.InRange(dc.pocet_striel_firegun, 175, 185);
		Assert.True(zbrane.zvuk("nitro_loop").isPlaying);
		Assert.All(letiace(), s => Assert.Equal(13, s.GetComponent<strela_skript>().typ_strely));
		Assert.True(panko.zivot < 100);
		ParticleSystem plamene = panko.flames.GetComponent<ParticleSystem>();
		Assert.True(plamene.isPlaying);
		panko.transform.position += Vector3.up;
		Host.frames(1);
		Assert.Equal((Vector2)panko.transform.position, (Vector2)plamene.transform.position); // the flames go with the person
		Host.seconds(1.5f);
		Assert.Equal(100, hint.anchoredPosition.y, 1); // the hint leaves after the first use

		// knocked down (issue 7 sets ragdoll2): the flames follow the ragdoll's torso, and it burns to death
		GameObject ragdoll = Host.make("bordel/ragdoll2");
		Transform torso = Host.make("bordel/ragdoll2/torso_ragdoll", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(target_skript)).transform;
		torso.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll; // lies on the ground
		torso.GetComponent<target_skript>().target = panko.transform;
		torso.position = new Vector3(3, 0.5f, 0);
		panko.transform.position = new Vector3(30, 0, 0);
		panko.ragdoll2 = ragdoll;
		Host.frames(1);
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
		Host.make("objekty/bedna_drevena/TrailsWhite", typeof(ParticleSystem), typeof(ParticleSystemRenderer));
		Host.make("objekty/bedna_drevena/crepiny_drevo").SetActive(false);
		Host.make("objekty/zem", typeof(BoxCollider2D)).tag = "poda";
		GameObject.Find("objekty/zem").transform.position = new Vector3(-4, -3.5f, 0);
		Transform ustie = Host.make("objekty/hlaven/ustie").transform; // a gun's muzzle (its parent has the sprite)
		Host.make("objekty/hlaven", typeof(SpriteRenderer));
		Host.frames(2);
		vytvor_strely_skript pool = WeaponTests.pool();
		Assert.Equal(51, pool.strely_list.Count);
		Assert.Null(GameObject.Find("strely").transform.Find("strela")); // the pattern goes
		Assert.Empty(letiace());
		void strel(float x, float y, float uhol, bool moja, int typ = 11)
		{
			ustie.position = new Vector3(x, y, 0); ustie.rotation = Quaternion.Euler(0, 0, uhol);
			GameObject najstarsia = pool.strely_list[0];
			pool.vypusti_strelu(ustie.gameObject, typ, moja, Vector2.zero, 1f);
			Assert.Same(najstarsia, pool.strely_list.Last()); // the oldest bullet flies, then goes last
			Assert.Equal(typ, najstarsia.GetComponent<strela_skript>().typ_strely);
			Assert.InRange(Mathf.DeltaAngle(uhol, najstarsia.transform.rotation.eulerAngles.z), -1.8f, 1.8f); // spread slightly
			Host.seconds(0.3f);
		}
		ParticleSystem par(string co) => pool.strely_list.Last().transform.Find(co).GetComponent<ParticleSystem>();

		strel(2, 3.5f, 0, true);
		Assert.Equal(90, panko.GetComponent<panko_controller>().zivot, 1); // 10 a bullet
		Assert.True(par("blood").isPlaying);
		strel(1, -3, 0, true);
		Assert.Equal(90, auto.zivot, 1);
		Assert.True(par("iskra").isPlaying); // sparks
		strel(-2, -3.5f, 180, true);
		Assert.True(par("prach_sud").isPlaying); // dust on the ground
		for (int i = 0; i < 3; i++) strel(-2, 2, 180, true);
		Assert.True(bedna.GetComponent<rozbitie>().zivot <= 0);
		Assert.True(GameObject.Find("objekty/bedna_drevena/crepiny_drevo").activeSelf); // broken at 0
		strel(3, 0, 180, false, 1);
		Assert.Equal(90, dc.zivot, 1); // an enemy bullet hurts the rex
		Assert.True(GameObject.Find("trex/gramec/au_rex02").GetComponent<AudioSource>().isPlaying);
		pool.vypusti_raketu(ustie.gameObject, 2, false, Vector2.zero, false);
		Assert.True(Host.until(() => dc.zivot < 90, 3)); // an enemy rocket too
		Assert.Equal(70, dc.zivot, 1);
		Host.seconds(2.5f);
		Assert.Empty(letiace()); // spent bullets back in the pool
		bez_chyb();
	}

	[Fact]
	public void rocket_targets_helicopter_before_person_before_car_and_the_last_rocket_drops_the_gun()
	{
		dino_controller dc = zbrane.postav(2, "rocketgun 1");
		zbrane.huba("huba_zatvorena");
		auto_skript auto = zbrane.auto(new Vector3(5, -4.5f, 0));
		panko_controller panko = zbrane.panko(new Vector3(5, -4.5f, 0));
		GameObject heli = Host.make("objekty/heli01/karoseria", typeof(BoxCollider2D));
		heli.transform.position = new Vector3(5, -4.5f, 0);
		foreach (GameObject g in new[] { auto.gameObject, panko.gameObject, heli }) g.SetActive(false);
		Host.seconds(1f);
		zbrane.btn2(TouchPhase.Began); Host.frames(2); zbrane.btn2(TouchPhase.Ended); Host.frames(1);
		detektor_raketa det = GameObject.Find("raketa01(Clone)/detektor_raketa").GetComponent<detektor_raketa>();
		GameObject karoseria = auto.transform.Find("karoseria").gameObject;
		auto.gameObject.SetActive(true); Host.frames(1);
		Assert.Same(karoseria, det.target);
		panko.gameObject.SetActive(true); Host.frames(1);
		Assert.Same(panko.gameObject, det.target); // a person before a car
		heli.SetActive(true); Host.frames(1);
		Assert.Same(heli, det.target); // a helicopter before all
		Assert.Equal(0, dc.pocet_rakiet);
		Host.seconds(1.5f);
		Assert.Equal("none", dc.zbran_rex); // the empty rocketgun drops off
		Assert.Empty(dc.weapon_bary_string);
		Assert.NotNull(GameObject.Find("bordel").transform.Find("rocketgun(Clone)"));
		zbrane.btn2(TouchPhase.Began); Host.frames(2); zbrane.btn2(TouchPhase.Ended); Host.frames(2);
		Assert.Single(Object.FindObjectsOfType<raketa_skript>()); // no rocket left: nothing more flies
		bez_chyb();
	}
}
