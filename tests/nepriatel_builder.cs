// Test helper: enemies built in code with the children their scripts look up, on auto_builder's vehicles.
using System;
using UnityEngine;

public static class nepriatel
{
	static GameObject o(string p, params Type[] c) => Host.make(p, c);

	// a vehicle (one colour) with its script, pull point and detector; a light body with drag for the ground's friction
	public static void vozidlo(string meno, float x, float y, Type skript, Type detektor = null)
	{
		// With one colour there is only farba01. skript goes on as druh, after auto_skript.
		Rigidbody2D karo = auto_builder.auto(meno, new Vector3(x, y, 0), 1, skript).transform.Find("karoseria").GetComponent<Rigidbody2D>();
		karo.mass = 1;
		karo.drag = 2;
		o(cesta(meno) + "/karoseria/farba01/bod_tahania");
		// The detector is a 4 by 3 trigger at farba01's origin.
		if (detektor != null) box(cesta(meno) + "/karoseria/farba01/detektor", 0, 0, 4, 3, true).AddComponent(detektor);
	}
	/// <summary>
	/// This is the same root path auto_builder.auto makes: "x" gives "auto_x/x".
	/// </summary>
	public static string cesta(string meno) => "auto_" + meno + "/" + meno;

	public static void lietadlo(string meno, float x, float y, Type skript)
	{
		string r = "objekty/" + meno;
		o(r).transform.position = new Vector3(x, y, 0);
		o(r + "/karoseria", typeof(Rigidbody2D), typeof(BoxCollider2D)).GetComponent<Rigidbody2D>().gravityScale = 0;
		o(r + "/karoseria/bod_tahania");
		o(r + "/karoseria/vrak").SetActive(false);
		// The script goes on the root last, once the parts it looks up exist.
		o(r, skript);
	}

	public static GameObject box(string cesta, float x, float y, float w, float h, bool trigger)
	{
		BoxCollider2D b = o(cesta, typeof(BoxCollider2D)).GetComponent<BoxCollider2D>();
		b.transform.localPosition = new Vector3(x, y, 0);
		b.size = new Vector2(w, h);
		b.isTrigger = trigger;
		return b.gameObject;
	}

	// the rex's hit triggers (uroven makes hjaw and jaw2)
	public static void trex_coll()
	{
		foreach (string c in "body tail hjaw jaw2".Split(' '))
		{
			GameObject g = o("trex/trex_coll/" + c);
			// hjaw and jaw2 already have a BoxCollider2D from uroven, so only body and tail get a
			// new one.
			BoxCollider2D b = g.GetComponent<BoxCollider2D>() ?? g.AddComponent<BoxCollider2D>();
			g.layer = LayerMask.NameToLayer("trex_coll");
			b.isTrigger = true;
			// body is 2 by 3 and the rest are 0.5 square.
			b.size = c == "body" ? new Vector2(2, 3) : new Vector2(0.5f, 0.5f);
		}
		o("trex/trex_coll/tail").transform.localPosition = new Vector3(-3, 0, 0);
	}

	public static GameObject bomba(string cesta, Type skript)
	{
		GameObject b = o(cesta, typeof(Rigidbody2D), typeof(CircleCollider2D), skript);
		foreach (string c in new[] { "maska", "prach_bomba", "vybuch_bomba", "lava_light", "mech_hit" }) o(cesta + "/" + c).SetActive(false);
		o(cesta + "/raketa_snd", typeof(AudioSource));
		o(cesta + "/zavazie", typeof(Rigidbody2D));
		// The children start inactive and the bomb itself is returned inactive.
		b.SetActive(false);
		return b;
	}

	public static RectTransform infopanel(string meno)
	{
		RectTransform r = o("Canvas/" + meno).GetComponent<RectTransform>();
		r.anchoredPosition = new Vector2(0, 160);
		return r;
	}

	public static void zdroj(string meno) => o("zdroje/" + meno).SetActive(false);

	// a muzzle under a sprite (shots take its sorting)
	public static GameObject hlaven(string cesta)
	{
		o(cesta + "/tank_hlava/delo01", typeof(SpriteRenderer));
		return o(cesta + "/tank_hlava/delo01/hlaven01");
	}
}
