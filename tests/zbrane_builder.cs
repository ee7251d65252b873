// Test helper: a level (uroven.postav) with the rex's weapons as the level scenes hold them (minigun,
// lasergun, rocketgun on the hips, firegun in the head), the bullet pool "strely" and the smallest targets.
using System;
using UnityEngine;

public static class zbrane
{
	static GameObject o(string path, params Type[] c) => Host.make(path, c);
	const string hips = "trex/trex_anim/hips/";
	public const string hlava = hips + "spine/neck/head";

	/// <summary>Level n with weapon_bary_string set as the inspector does; the rex floats still, aiming right.</summary>
	public static dino_controller postav(int n, params string[] weapon_bary)
	{
		uroven.postav(n, null, () =>
		{
			GameObject t = GameObject.Find("trex");
			// Without gravity the rex stays where the level put it, so positions in the tests
			// don't drift between frames.
			t.GetComponent<Rigidbody2D>().gravityScale = 0;
			foreach (string z in new[] { "minigun_start", "minigun_loop", "strela_laser01", "nitro_loop" })
				o("trex/gramec/" + z, typeof(AudioSource)).GetComponent<AudioSource>().clip = new AudioClip { name = z };
			// A new list is built from the array, so later changes to the rex's list don't touch
			// the caller's array.
			t.GetComponent<dino_controller>().weapon_bary_string = new System.Collections.Generic.List<string>(weapon_bary);
			// The aiming point sits to the right at x = 10, which is what keeps the rex aiming
			// right.
			GameObject.Find("kukatko").transform.position = new Vector3(10, 1, 0);
			nepriatel.trex_coll();
			o("Canvas/scalovacka/firebar/info", typeof(RectTransform), typeof(firebar_info_skript));
			o(hlava + "/firegun", typeof(firegun_skript));
			zbran("minigun", typeof(minigun_skript), typeof(Animator));
			o(hips + "minigun/hlaven/muzzle", typeof(SpriteRenderer), typeof(muzzle_skript));
			zbran("lasergun", typeof(lasergun_skript));
			for (int i = 1; i <= 3; i++) o(hips + "lasergun/hlaven/muzzle" + i, typeof(SpriteRenderer));
			zbran("rocketgun", typeof(rocketgun_skript));
			o(hips + "rocketgun/hlaven", typeof(Animator));
			o(hips + "rocketgun/hlaven/muzzle", typeof(SpriteRenderer));
			o(hips + "rocketgun/hlaven/buch", typeof(ParticleSystem));
			o(hips + "rocketgun/hlaven/hlaven2/raketa_anim", typeof(SpriteRenderer));
			panko_builder.strely(30, 10, 1, 11, 12, 13); // the enemy bullet and the minigun, laser and flame bullets
		});
		// This runs only after uroven.postav returns, since the head object at hlava must exist
		// before its Animator can play.
		huba("huba_zatvorena"); // the head controller's first state
		return GameObject.Find("trex").GetComponent<dino_controller>();
	}

	static void zbran(string meno, params Type[] skripty)
	{
		o(hips + meno, skripty);
		foreach (string c in new[] { "", "/hlaven" }) // they fall free only when dropped
			o(hips + meno + c, typeof(Rigidbody2D), typeof(SpriteRenderer)).GetComponent<Rigidbody2D>().simulated = false;
		for (int i = 1; i <= 3; i++) o(hips + meno + "/hlaven/ustie" + i);
	}

	/// <summary>An ammo box at the mouth, inactive till shown (its look in the mouth is uroven's).</summary>
	public static GameObject ammobox(string zbran, int naboje)
	{
		GameObject b = o("objekty/ammobox_" + zbran, typeof(BoxCollider2D), typeof(ammobox_skript));
		b.GetComponent<ammobox_skript>().pocet_nabojov = naboje;
		b.transform.position = new Vector3(0.5f, 0, 0);
		// The box starts inactive and only appears once it is shown.
		b.SetActive(false);
		return b;
	}

	/// <summary>The smallest person a bullet looks up (its scripts not run), with bones and flames.</summary>
	public static panko_controller panko(Vector3 kde)
	{
		GameObject p = o("pankovia/panko01", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(nastav_panka_skript), typeof(panko_controller));
		// With no gravity the person stays at kde until something hits it.
		p.GetComponent<Rigidbody2D>().gravityScale = 0;
		p.GetComponent<BoxCollider2D>().size = new Vector2(1, 2);
		p.transform.position = kde;
		o("pankovia/panko01/bones");
		panko_controller pc = p.GetComponent<panko_controller>();
		// Both scripts are switched off with one chained assignment, so neither runs while bullets
		// look the person up.
		pc.enabled = p.GetComponent<nastav_panka_skript>().enabled = false;
		pc.flames = o("pankovia/panko01/flames", typeof(ParticleSystem), typeof(flames_skript));
		pc.flames.GetComponent<flames_skript>().target1 = p.transform;
		return pc;
	}

	/// <summary>The smallest car: auto_skript (not run) and its body "karoseria".</summary>
	public static auto_skript auto(Vector3 kde)
	{
		GameObject a = o("objekty/auto01", typeof(auto_skript));
		a.GetComponent<auto_skript>().enabled = false;
		a.transform.position = kde;
		GameObject k = o("objekty/auto01/karoseria", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(SpriteRenderer));
		// A kinematic body is not moved by gravity or hits, so the car body stays where it was
		// placed.
		k.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
		k.GetComponent<BoxCollider2D>().size = new Vector2(3, 2);
		return a.GetComponent<auto_skript>();
	}

	public static AudioSource zvuk(string meno) => GameObject.Find("trex/gramec/" + meno).GetComponent<AudioSource>();

	/// <summary>Button 2 as a player touches it (finger 2 on the right joystick).</summary>
	public static void btn2(TouchPhase f) => Host.touch(2, Host.screen_of(new Vector3(6, -3, 0)), f);

	/// <summary>The head's Animator state the rex's controller would be in (no controller here).</summary>
	public static void huba(string stav) => GameObject.Find(hlava).GetComponent<Animator>().Play(stav);
}
