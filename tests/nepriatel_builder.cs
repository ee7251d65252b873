// Test helper: enemies as the level scenes hold them, built in code with just the children their
// scripts look up (issue 9), on auto_builder's vehicles and panko_builder's shots. Bodies get
// gravityScale 0 (the stand-in has no ground to stand on) and drag in place of the ground's friction.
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

	/// <summary>An enemy vehicle from auto_builder (one colour) with its script, the pull point farba01/bod_tahania
	/// and a light body (mass 1, drag 2 in place of the ground's friction). Its path is cesta(meno).</summary>
	public static GameObject vozidlo(string meno, float x, float y, Type skript)
	{
		GameObject root = auto_builder.auto(meno, new Vector3(x, y, 0), 1, skript);
		Rigidbody2D karo = root.transform.Find("karoseria").GetComponent<Rigidbody2D>();
		karo.mass = 1;
		karo.drag = 2;
		o(cesta(meno) + "/karoseria/farba01/bod_tahania");
		return root;
	}
	public static string cesta(string meno) => "auto_" + meno + "/" + meno;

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
		GameObject d = o(cesta(vozidlo.name) + "/karoseria/farba01/detektor", typeof(BoxCollider2D), skript);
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
			GameObject g = o("trex/trex_coll/" + c);
			BoxCollider2D b = g.GetComponent<BoxCollider2D>() ?? g.AddComponent<BoxCollider2D>();
			g.layer = vrstva;
			b.isTrigger = true;
			b.size = c == "body" ? new Vector2(2, 3) : new Vector2(0.5f, 0.5f);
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

	/// <summary>The shots (panko_builder.strely) with the enemy rocket raketa01 beside raketa02.</summary>
	public static void strely()
	{
		panko_builder.strely();
		Transform strely = GameObject.Find("strely").transform;
		GameObject r1 = UnityEngine.Object.Instantiate(strely.Find("raketa02").gameObject);
		r1.name = "raketa01";
		r1.transform.SetParent(strely, false);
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
