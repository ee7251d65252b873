// Test helper: a person ("panko") as the game's prefab holds it, built in code with just what
// nastav_panka_skript, panko_controller and bar_skript look up (bones with the body, clothes and weapon
// variants, iks, ragdoll, lifebar, gramec, detektor_pad, flames); and the bullet pool "strely".
// No collision response in the stand-in: the person and its ragdoll have gravityScale 0 (no ground to
// stand on); the ragdoll parts get drag, standing in for the ground that stops them.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public static class panko_builder
{
	public static readonly string[] zvuky = ("vystrel01 vystrel02 vystrel03 vystrel04 vystrel05 vystrel06 vystrel08 buch " +
		"rev_muz01 rev_muz02 rev_muz03 rev_muz04 rev_muz05 rev_zena01 rev_zena02 hit_zem metal01 metal02 metal03").Split(' ');

	// pref paths under bones/hip_bone and the ragdoll part of each: {bone path, pref/part, ragdoll part}
	static readonly string[,] casti = {
		{ "", "hip_pref/hip", "hip" }, { "torso_bone/", "torso_pref/torso", "torso" },
		{ "torso_bone/head_bone/", "head_pref/head", "head" },
		{ "torso_bone/arm_bone/", "arm_pref/arm", "arm" }, { "torso_bone/arm_bone/lowerarm_bone/", "lowerarm_pref/lowerarm", "lowerarm" },
		{ "torso_bone/arm_bone/lowerarm_bone/hand_bone/", "hand_pref/hand", "hand" },
		{ "torso_bone/arm2_bone/", "arm_pref/arm", "arm2" }, { "torso_bone/arm2_bone/lowerarm2_bone/", "lowerarm_pref/lowerarm", "lowerarm2" },
		{ "torso_bone/arm2_bone/lowerarm2_bone/hand2_bone/", "hand_pref/hand", "hand2" },
		{ "leg_bone/", "leg_pref/leg", "leg" }, { "leg_bone/lowerleg_bone/", "lowerleg_pref/lowerleg", "lowerleg" },
		{ "leg_bone/lowerleg_bone/foot_bone/", "foot_pref/foot", "foot" },
		{ "leg2_bone/", "leg_pref/leg", "leg2" }, { "leg2_bone/lowerleg2_bone/", "lowerleg_pref/lowerleg", "lowerleg2" },
		{ "leg2_bone/lowerleg2_bone/foot2_bone/", "foot_pref/foot", "foot2" } };
	static readonly string[] zbran_casti = { "w_arm_bone/arm_pref/arm", "w_arm_bone/w_lowerarm_bone/lowerarm_pref/lowerarm",
		"w_arm_bone/w_lowerarm_bone/w_hand_bone/hand_pref/hand", "w_arm2_bone/arm_pref/arm",
		"w_arm2_bone/w_lowerarm2_bone/lowerarm_pref/lowerarm", "w_arm2_bone/w_lowerarm2_bone/w_hand2_bone/hand_pref/hand" };

	static GameObject o(string path, params System.Type[] c) => Host.make(path, c);
	static SpriteRenderer sprite(string path, string tag = "Untagged")
	{
		GameObject g = o(path);
		if (g.GetComponent<SpriteRenderer>() == null) g.AddComponent<SpriteRenderer>();
		g.tag = tag;
		return g.GetComponent<SpriteRenderer>();
	}

	/// <summary>A person at pos with weapon typ_zbran (0 none) and body type typ. Each look
	/// {typ, ciapka, vlasy, kosela, gate, topanky} (as the game's look tables) adds its body, cap, hair,
	/// shirt, trousers and shoes variants. The scripts go on last: set their inspector fields before the
	/// first frame.</summary>
	public static GameObject panko(string path, Vector3 pos, int typ_zbran, int typ = 1, params int[][] vzhlady)
	{
		var looks = new List<int[]>(vzhlady) { new[] { typ, 0, 0, 0, 0, 0 } };
		GameObject root = o(path, typeof(Rigidbody2D), typeof(CapsuleCollider2D), typeof(Animator));
		root.transform.position = pos;
		Rigidbody2D rb = root.GetComponent<Rigidbody2D>();
		rb.gravityScale = 0f;
		rb.freezeRotation = true;
		root.GetComponent<CapsuleCollider2D>().size = new Vector2(0.6f, 1.6f);
		scenes.gramec(path + "/gramec", zvuky);
		foreach (string ik in new[] { "arm_ik", "arm2_ik", "w_arm_ik", "w_arm2_ik" }) o(path + "/iks/" + ik);
		string b = path + "/bones/hip_bone/";
		foreach (int[] l in looks)
		{
			string t = l[0].ToString("00");
			for (int i = 0; i < casti.GetLength(0); i++)
			{
				sprite(b + casti[i, 0] + casti[i, 1] + t, "ud");
				sprite(path + "/ragdoll/" + casti[i, 2] + "_ragdoll/" + casti[i, 1] + t, "ud");
			}
			foreach (int z in new HashSet<int> { 1, typ_zbran })
				foreach (string c in zbran_casti) sprite(b + "torso_bone/zbran/zbran" + z.ToString("00") + "/" + c + t, "ud");
			sprite(b + "torso_bone/head_bone/head_pref/vlasy" + l[2].ToString("00"), "vlasy");
			if (l[1] > 0) sprite(b + "torso_bone/head_bone/head_pref/c_head" + l[1].ToString("00"), "oblecenie");
			sprite(b + "torso_bone/torso_pref/k_torso" + l[3].ToString("00"), "oblecenie");
			sprite(b + "hip_pref/g_hip" + l[4].ToString("00"), "oblecenie");
			sprite(b + "leg_bone/lowerleg_bone/foot_bone/foot_pref/t_foot" + l[5].ToString("00"), "oblecenie");
		}
		foreach (int z in new HashSet<int> { 1, typ_zbran })
		{
			string zb = b + "torso_bone/zbran/zbran" + z.ToString("00");
			o(zb, typeof(Animator));
			GameObject puska = o(zb + "/w_arm_bone/w_lowerarm_bone/w_hand_bone/puska", typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(predmet_vlastnosti));
			puska.GetComponent<Rigidbody2D>().simulated = false;
			puska.GetComponent<Rigidbody2D>().gravityScale = 0f;
			puska.GetComponent<Rigidbody2D>().drag = 5f;
			o(zb + "/w_arm_bone/w_lowerarm_bone/w_hand_bone/puska/ustie/buch", typeof(ParticleSystem));
		}
		for (int i = 0; i < casti.GetLength(0); i++)
		{
			GameObject r = o(path + "/ragdoll/" + casti[i, 2] + "_ragdoll", typeof(Rigidbody2D), typeof(BoxCollider2D));
			r.GetComponent<Rigidbody2D>().gravityScale = 0f;
			r.GetComponent<Rigidbody2D>().drag = 5f;
		}
		o(path + "/ragdoll/torso_ragdoll", typeof(target_skript)).GetComponent<target_skript>().target = root.transform;
		GameObject bar = o(path + "/lifebar", typeof(SpriteRenderer), typeof(bar_skript));
		bar.GetComponent<bar_skript>().target1 = root.transform.Find("bones/hip_bone/torso_bone");
		bar.GetComponent<bar_skript>().offset = new Vector2(0, 1.2f);
		foreach (string s in new[] { "bar_zaklad", "bar_maska", "bar_podklad", "sipka_lifebar/sipka02" }) sprite(path + "/lifebar/" + s);
		root.transform.Find("lifebar/sipka_lifebar").gameObject.SetActive(false);
		o(path + "/flames", typeof(ParticleSystem));
		GameObject pad = o(path + "/detektor_pad", typeof(BoxCollider2D), typeof(dotyk_skript));
		pad.GetComponent<BoxCollider2D>().isTrigger = true;
		pad.GetComponent<dotyk_skript>().tagy = new[] { "poda" };
		root.AddComponent<nastav_panka_skript>().typ = typ;
		root.GetComponent<nastav_panka_skript>().typ_zbran = typ_zbran;
		root.AddComponent<panko_controller>();
		return root;
	}

	/// <summary>The bullet pool "strely" (strela with bullet types 1–3, enemy rocket raketa02) and the
	/// rex's jaw colliders a rocket ignores.</summary>
	public static void strely()
	{
		GameObject s = o("strely/strela", typeof(strela_skript), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(SpriteRenderer));
		s.GetComponent<Rigidbody2D>().gravityScale = 0f;
		s.GetComponent<BoxCollider2D>().isTrigger = true;
		scenes.gramec("strely/strela/gramec", "hit_zem", "metal01", "metal02", "metal03");
		foreach (string p in new[] { "prach_sud", "iskra", "iskra/ziara", "blood", "strela13/Fire" }) o("strely/strela/" + p, typeof(ParticleSystem));
		for (int t = 1; t <= 3; t++)
		{
			vlastnosti_strely_skript v = o("strely/strela/strela0" + t, typeof(SpriteRenderer), typeof(TrailRenderer), typeof(vlastnosti_strely_skript)).GetComponent<vlastnosti_strely_skript>();
			v.typ_strely = t; v.rychlost_strely = 20f; v.sila_strely = 5f;
		}
		GameObject r = o("strely/raketa02", typeof(raketa_skript), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(SortingGroup), typeof(vlastnosti_strely_skript));
		r.GetComponent<Rigidbody2D>().gravityScale = 0f;
		r.GetComponent<BoxCollider2D>().isTrigger = true;
		r.GetComponent<vlastnosti_strely_skript>().rychlost_strely = 5f;
		o("strely/raketa02/chvost", typeof(ParticleSystem), typeof(Renderer));
		o("strely/raketa02/detektor_raketa", typeof(detektor_raketa), typeof(CircleCollider2D));
		o("strely/raketa02/nitro_snd", typeof(AudioSource));
		o("strely/raketa02/vybuch_moj").SetActive(false);
		r.SetActive(false);
		o("strely", typeof(vytvor_strely_skript));
		foreach (string c in new[] { "hjaw", "jaw2" }) o("trex/trex_coll/" + c, typeof(BoxCollider2D));
	}
}
