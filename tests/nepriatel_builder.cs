// Test helper: enemies as the level scenes hold them, built in code with just the children their
// scripts look up (issue 9). Bodies get gravityScale 0 (the stand-in has no ground to stand on) and
// the body drag 2 in place of the ground's friction.
using System;
using UnityEngine;

public static class nepriatel
{
	static GameObject o(string p, params Type[] c) => Host.make(p, c);

	static GameObject telo(string p, params Type[] c)
	{
		GameObject g = o(p, c);
		if (g.GetComponent<Rigidbody2D>() != null) g.GetComponent<Rigidbody2D>().gravityScale = 0;
		return g;
	}

	/// <summary>An enemy vehicle "objekty/meno" at x,y: auto_skript with the karoseria parts, wheels and the scripts.</summary>
	public static GameObject vozidlo(string meno, float x, float y, params Type[] skripty)
	{
		string r = "objekty/" + meno;
		GameObject root = o(r);
		root.transform.position = new Vector3(x, y, 0);
		GameObject karo = telo(r + "/karoseria", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(SpriteRenderer));
		karo.GetComponent<BoxCollider2D>().size = new Vector2(4, 2);
		karo.GetComponent<Rigidbody2D>().drag = 2; // stands for the ground's friction
		o(r + "/karoseria/flames", typeof(ParticleSystem));
		telo(r + "/karoseria/vrak", typeof(Rigidbody2D)).SetActive(false);
		o(r + "/karoseria/vybuch_moj").SetActive(false);
		o(r + "/karoseria/snd", typeof(AudioSource));
		o(r + "/karoseria/farba01/bod_tahania");
		foreach (string k in new[] { "koleso_bull1", "koleso_bull2", "koleso_predne" }) telo(r + "/" + k, typeof(Rigidbody2D));
		root.AddComponent<auto_skript>();
		foreach (Type t in skripty) root.AddComponent(t);
		return root;
	}

	/// <summary>A bomber "objekty/meno" flying at x,y: karoseria with bod_tahania and vrak, and the script.</summary>
	public static GameObject lietadlo(string meno, float x, float y, Type skript)
	{
		string r = "objekty/" + meno;
		GameObject root = o(r);
		root.transform.position = new Vector3(x, y, 0);
		telo(r + "/karoseria", typeof(Rigidbody2D), typeof(BoxCollider2D));
		o(r + "/karoseria/bod_tahania");
		o(r + "/karoseria/vrak").SetActive(false);
		root.AddComponent(skript);
		return root;
	}

	/// <summary>The detector trigger under karoseria/farba01 (its script looks three parents up).</summary>
	public static GameObject detektor(GameObject vozidlo, Type skript)
	{
		GameObject d = o("objekty/" + vozidlo.name + "/karoseria/farba01/detektor", typeof(BoxCollider2D), skript);
		d.GetComponent<BoxCollider2D>().isTrigger = true;
		d.GetComponent<BoxCollider2D>().size = new Vector2(4, 3);
		return d;
	}

	/// <summary>The rex's hit colliders under trex/trex_coll on layer trex_coll (body, tail, hjaw, jaw2).</summary>
	public static void trex_coll()
	{
		int vrstva = LayerMask.NameToLayer("trex_coll");
		foreach (string c in new[] { "body", "tail", "hjaw", "jaw2" })
		{
			GameObject g = o("trex/trex_coll/" + c, typeof(BoxCollider2D));
			g.layer = vrstva;
			g.GetComponent<BoxCollider2D>().isTrigger = true;
			g.GetComponent<BoxCollider2D>().size = c == "body" ? new Vector2(2, 3) : new Vector2(0.5f, 0.5f);
		}
		o("trex/trex_coll/tail").transform.localPosition = new Vector3(-3, 0, 0);
	}

	/// <summary>A hidden bomb (bomba_skript) or bomb barrel (bomba_sud_skript) at a path, with the children they look up;
	/// it keeps gravity and a solid collider (it hits the rex's trigger colliders and the ground).</summary>
	public static GameObject bomba(string cesta, Type skript)
	{
		GameObject b = o(cesta, typeof(Rigidbody2D), typeof(CircleCollider2D), skript);
		b.GetComponent<CircleCollider2D>().radius = 0.4f;
		foreach (string c in new[] { "maska", "prach_bomba", "vybuch_bomba", "lava_light", "mech_hit" }) o(cesta + "/" + c).SetActive(false);
		o(cesta + "/raketa_snd", typeof(AudioSource));
		o(cesta + "/zavazie", typeof(Rigidbody2D));
		b.SetActive(false);
		return b;
	}

	/// <summary>Hint panel of an enemy (Canvas/name), out of view at y 160.</summary>
	public static RectTransform infopanel(string meno)
	{
		RectTransform r = o("Canvas/" + meno).GetComponent<RectTransform>();
		r.anchoredPosition = new Vector2(0, 160);
		return r;
	}

	/// <summary>The enemies' shots: "strely" with the bullet pool template and the enemy rocket raketa01.</summary>
	public static void strely()
	{
		o("strely");
		string s = "strely/strela";
		telo(s, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(SpriteRenderer), typeof(strela_skript)).GetComponent<CircleCollider2D>().isTrigger = true;
		scenes.gramec(s + "/gramec", new[] { "strela_zem" });
		foreach (string p in new[] { "prach_sud", "iskra", "iskra/ziara", "blood", "strela13/Fire" }) o(s + "/" + p, typeof(ParticleSystem));
		foreach (int t in new[] { 1, 2, 3 })
		{
			var v = o(s + "/strela0" + t, typeof(SpriteRenderer), typeof(TrailRenderer), typeof(vlastnosti_strely_skript)).GetComponent<vlastnosti_strely_skript>();
			v.typ_strely = t; v.rychlost_strely = 20; v.sila_strely = 2;
		}
		o("strely").AddComponent<vytvor_strely_skript>();

		string r = "strely/raketa01";
		GameObject raketa = telo(r, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(SpriteRenderer), typeof(vlastnosti_strely_skript), typeof(raketa_skript));
		raketa.GetComponent<CircleCollider2D>().isTrigger = true;
		raketa.GetComponent<vlastnosti_strely_skript>().rychlost_strely = 10;
		o(r + "/chvost", typeof(ParticleSystem));
		o(r + "/nitro_snd", typeof(AudioSource));
		o(r + "/vybuch_moj").SetActive(false);
		GameObject d = o(r + "/detektor_raketa", typeof(CircleCollider2D), typeof(detektor_raketa));
		d.GetComponent<CircleCollider2D>().isTrigger = true;
		d.GetComponent<CircleCollider2D>().radius = 8;
		raketa.SetActive(false);
	}

	/// <summary>A resource in zdroje that _moje.vytvor_objekt copies into bordel.</summary>
	public static void zdroj(string meno) => o("zdroje/" + meno).SetActive(false);

	/// <summary>A muzzle: path/tank_hlava/delo01/hlaven01 with a sprite parent (shots take its sorting).</summary>
	public static GameObject hlaven(string cesta)
	{
		o(cesta + "/tank_hlava/delo01", typeof(SpriteRenderer));
		return o(cesta + "/tank_hlava/delo01/hlaven01");
	}
}
