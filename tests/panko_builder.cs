// Test helper: a person ("panko") with what nastav_panka_skript, panko_controller and bar_skript look up,
// and the bullet pool "strely". Bodies get gravityScale 0 and drag: no ground holds or stops them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// Builds test people and the bullet pool from GameObject paths. Body parts are listed once as
/// (bone path, pref/sprite, ragdoll name) triples; telo walks them for every look, making tagged
/// sprites on the skeleton and in the ragdoll, plus weapon arms, guns and a life bar. panko builds
/// on telo, adds physics, sounds, IK points, gun bodies, ragdoll colliders, flames and a ground
/// detector, and adds its scripts last. strely, separately, builds the bullet pattern with its
/// sub-bullet types and two inactive rocket patterns.
/// </summary>
public static class panko_builder
{
	public static readonly string[] zvuky = ("vystrel01 vystrel02 vystrel03 vystrel04 vystrel05 vystrel06 vystrel08 buch " +
		"rev_muz01 rev_muz02 rev_muz03 rev_muz04 rev_muz05 rev_zena01 rev_zena02 hit_zem metal01 metal02 metal03").Split(' ');

	/// <summary>Bones chained from p: each one's path, pref/sprite and ragdoll part.</summary>
	static IEnumerable<(string kost, string pref, string ragdoll)> retaz(string p, string w, string s, params string[] kosti)
	{
		// p grows along the chain, so each bone sits under the one before: retaz("torso_bone/",
		// "", "2", "arm", "lowerarm") yields ("torso_bone/arm2_bone/", "arm_pref/arm", "arm2"),
		// then ("torso_bone/arm2_bone/lowerarm2_bone/", "lowerarm_pref/lowerarm", "lowerarm2");
		// the suffix goes into bone and ragdoll names but not into the pref.
		foreach (string k in kosti) yield return (p += w + k + s + "_bone/", k + "_pref/" + k, k + s);
	}
	/// <summary>
	/// The hip at the root of the bones, the torso and head, then the arm and leg chains for
	/// suffixes "" and "2"; arms hang under torso_bone, legs straight under hip_bone.
	/// </summary>
	static readonly (string kost, string pref, string ragdoll)[] casti = new[] { ("", "hip_pref/hip", "hip") }
		.Concat(retaz("", "", "", "torso")).Concat(retaz("torso_bone/", "", "", "head"))
		.Concat(new[] { "", "2" }.SelectMany(s => retaz("torso_bone/", "", s, "arm", "lowerarm", "hand").Concat(retaz("", "", s, "leg", "lowerleg", "foot")))).ToArray();
	/// <summary>
	/// Weapon arms as w_-prefixed chains for both suffixes; telo reads only their bone paths and
	/// prefs.
	/// </summary>
	static readonly (string kost, string pref, string ragdoll)[] zbran_casti = new[] { "", "2" }.SelectMany(s => retaz("", "w_", s, "arm", "lowerarm", "hand")).ToArray();
	const string puska = "/w_arm_bone/w_lowerarm_bone/w_hand_bone/puska";

	static GameObject o(string path, params Type[] c) => Host.make(path, c);
	static void sprite(string path, string tag)
	{
		GameObject g = o(path);
		// Two looks with the same number reach the same path, so the renderer is added only once.
		if (g.GetComponent<SpriteRenderer>() == null) g.AddComponent<SpriteRenderer>();
		g.tag = tag;
	}
	/// <summary>
	/// Weapon numbers as two digits, always with "01": z = 0 or 1 gives {"01"}, z = 3 gives {"01",
	/// "03"}, the set dropping the duplicate.
	/// </summary>
	static HashSet<string> zbrane(int z) => new HashSet<string> { "01", Math.Max(1, z).ToString("00") };

	/// <summary>A body as nastav_panka_skript finds it: for each look {typ, ciapka, vlasy, kosela, gate, topanky}
	/// its parts and clothes; the arms and gun of weapon 1 and typ_zbran; the ragdoll; the life bar.</summary>
	public static GameObject telo(string path, int typ_zbran, IEnumerable<int[]> vzhlady, params Type[] c)
	{
		GameObject root = o(path, c);
		string b = path + "/bones/hip_bone/", h = b + "torso_bone/head_bone/head_pref/";
		foreach (int[] l in vzhlady)
		{
			string t = l[0].ToString("00");
			foreach (var k in casti)
			{
				sprite(b + k.kost + k.pref + t, "ud");
				sprite(path + "/ragdoll/" + k.ragdoll + "_ragdoll/" + k.pref + t, "ud");
			}
			foreach (string z in zbrane(typ_zbran))
				foreach (var k in zbran_casti) sprite(b + "torso_bone/zbran/zbran" + z + "/" + k.kost + k.pref + t, "ud");
			sprite(h + "vlasy" + l[2].ToString("00"), "vlasy");
			// Only a positive l[1] gets a c_head sprite; the other clothes are made for any value,
			// 00 included.
			if (l[1] > 0) sprite(h + "c_head" + l[1].ToString("00"), "oblecenie");
			sprite(b + "torso_bone/torso_pref/k_torso" + l[3].ToString("00"), "oblecenie");
			sprite(b + "hip_pref/g_hip" + l[4].ToString("00"), "oblecenie");
			sprite(b + "leg_bone/lowerleg_bone/foot_bone/foot_pref/t_foot" + l[5].ToString("00"), "oblecenie");
		}
		foreach (string z in zbrane(typ_zbran)) o(b + "torso_bone/zbran/zbran" + z + puska, typeof(SpriteRenderer));
		// The ragdoll part objects, which already hold their sprites, get their bodies here; panko
		// later fetches these same bodies when it adds the colliders.
		foreach (var k in casti) o(path + "/ragdoll/" + k.ragdoll + "_ragdoll", typeof(Rigidbody2D));
		foreach (string k in new[] { "", "/bar_zaklad", "/bar_maska", "/bar_podklad", "/sipka_lifebar/sipka02" })
			o(path + "/lifebar" + k, typeof(SpriteRenderer));
		return root;
	}

	/// <summary>A person with weapon typ_zbran (0 none), body typ and looks as telo; scripts go on last.</summary>
	public static GameObject panko(string path, Vector3 pos, int typ_zbran, int typ = 1, params int[][] vzhlady)
	{
		// The look {typ, 0, 0, 0, 0, 0} is appended after any given looks, so the body's own type
		// always has parts.
		GameObject root = telo(path, typ_zbran, new List<int[]>(vzhlady) { new[] { typ, 0, 0, 0, 0, 0 } },
			typeof(Rigidbody2D), typeof(CapsuleCollider2D), typeof(Animator));
		root.transform.position = pos;
		Rigidbody2D rb = root.GetComponent<Rigidbody2D>();
		rb.gravityScale = 0f;
		rb.freezeRotation = true;
		rb.drag = 1f;
		root.GetComponent<CapsuleCollider2D>().size = new Vector2(0.6f, 1.6f);
		scenes.gramec(path + "/gramec", zvuky);
		foreach (string ik in new[] { "arm_ik", "arm2_ik", "w_arm_ik", "w_arm2_ik" }) o(path + "/iks/" + ik);
		foreach (string z in zbrane(typ_zbran))
		{
			string zb = path + "/bones/hip_bone/torso_bone/zbran/zbran" + z;
			o(zb, typeof(Animator));
			Rigidbody2D p = o(zb + puska, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(predmet_vlastnosti)).GetComponent<Rigidbody2D>();
			// The gun's body starts outside the physics simulation, with no gravity and drag 5.
			p.simulated = false;
			p.gravityScale = 0f;
			p.drag = 5f;
			o(zb + puska + "/ustie");
		}
		foreach (var k in casti)
		{
			Rigidbody2D r = o(path + "/ragdoll/" + k.ragdoll + "_ragdoll", typeof(BoxCollider2D)).GetComponent<Rigidbody2D>();
			r.gravityScale = 0f;
			r.drag = 5f;
		}
		o(path + "/ragdoll/torso_ragdoll", typeof(target_skript)).GetComponent<target_skript>().target = root.transform;
		bar_skript bar = o(path + "/lifebar", typeof(bar_skript)).GetComponent<bar_skript>();
		bar.target1 = root.transform.Find("bones/hip_bone/torso_bone");
		bar.offset = new Vector2(0, 1.2f);
		root.transform.Find("lifebar/sipka_lifebar").gameObject.SetActive(false);
		o(path + "/flames", typeof(ParticleSystem));
		// A trigger under the person whose dotyk_skript is given the single tag "poda".
		GameObject pad = o(path + "/detektor_pad", typeof(BoxCollider2D), typeof(dotyk_skript));
		pad.GetComponent<BoxCollider2D>().isTrigger = true;
		pad.GetComponent<dotyk_skript>().tagy = new[] { "poda" };
		// The scripts go on only after every child is built; typ and typ_zbran are written after
		// AddComponent returns.
		root.AddComponent<nastav_panka_skript>().typ = typ;
		root.GetComponent<nastav_panka_skript>().typ_zbran = typ_zbran;
		root.AddComponent<panko_controller>();
		return root;
	}

	/// <summary>The bullet pool "strely": strela with a sub-bullet a type (13, the flame, is slow and weak; the others
	/// fly at rychlost with sila), and the rocket patterns raketa01 (the rex's) and raketa02 (enemies').</summary>
	public static void strely(float rychlost = 20f, float sila = 5f, params int[] typy)
	{
		o("strely", typeof(vytvor_strely_skript));
		GameObject s = o("strely/strela", typeof(strela_skript), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(SpriteRenderer));
		s.GetComponent<Rigidbody2D>().gravityScale = 0f;
		s.GetComponent<BoxCollider2D>().isTrigger = true;
		scenes.gramec("strely/strela/gramec", "hit_zem", "metal01", "metal02", "metal03");
		foreach (string p in new[] { "prach_sud", "iskra", "iskra/ziara", "blood", "strela13/Fire" }) o("strely/strela/" + p, typeof(ParticleSystem));
		// With no typy the sub-bullets are strela01 to strela03; strely(20, 5, 11, 13) makes only
		// strela11 and strela13.
		foreach (int t in typy.Length > 0 ? typy : new[] { 1, 2, 3 })
		{
			vlastnosti_strely_skript v = o("strely/strela/strela" + t.ToString("00"), typeof(SpriteRenderer), typeof(TrailRenderer), typeof(vlastnosti_strely_skript)).GetComponent<vlastnosti_strely_skript>();
			// Type 13 ignores the arguments and gets speed 12 and strength 2; every other type
			// takes rychlost and sila, 20 and 5 by default.
			v.typ_strely = t; v.rychlost_strely = t == 13 ? 12 : rychlost; v.sila_strely = t == 13 ? 2 : sila;
		}
		foreach (string r in new[] { "raketa01", "raketa02" })
		{
			GameObject k = o("strely/" + r, typeof(raketa_skript), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(SortingGroup), typeof(vlastnosti_strely_skript));
			k.GetComponent<Rigidbody2D>().gravityScale = 0f;
			k.GetComponent<BoxCollider2D>().isTrigger = true;
			k.GetComponent<vlastnosti_strely_skript>().rychlost_strely = 10f;
			CircleCollider2D d = o("strely/" + r + "/detektor_raketa", typeof(detektor_raketa), typeof(Rigidbody2D), typeof(CircleCollider2D)).GetComponent<CircleCollider2D>();
			// The detector is a trigger circle of radius 6 on a kinematic body, so gravity and
			// forces from hits don't move it.
			d.isTrigger = true; d.radius = 6f; d.attachedRigidbody.isKinematic = true;
			o("strely/" + r + "/chvost", typeof(ParticleSystem));
			o("strely/" + r + "/nitro_snd", typeof(AudioSource));
			o("strely/" + r + "/vybuch_moj").SetActive(false);
			k.SetActive(false);
		}
	}
}
