// Test helper: vehicles with what their scripts look up; no collision response: gravityScale 0, tests set velocities.
using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// Builds test vehicles as a holder "auto_"+name, a root inside it and a karoseria body carrying
/// colour sprites, effects, sounds and a sound object, with four wheels and a life bar on the root
/// and a pasazieri object on the holder; auto_skript and an optional druh script go on the root
/// last. vyzbroj then arms a vehicle built by auto, hanging two guns, an inactive bomb, a trigger
/// detector and an inactive explosion resource under farba01.
/// </summary>
public static class auto_builder
{
	static GameObject o(string path, params System.Type[] c) => Host.make(path, c);

	/// <summary>Vehicle root "name" (auto_skript, script druh, nfarieb colours) at pos in holder "auto_"+name.</summary>
	public static GameObject auto(string name, Vector3 pos, int nfarieb = 3, System.Type druh = null)
	{
		// For name "tank" the paths are "auto_tank", "auto_tank/tank" and
		// "auto_tank/tank/karoseria".
		string h = "auto_" + name, r = h + "/" + name, k = r + "/karoseria";
		o(h).transform.position = pos;
		GameObject root = o(r), karo = o(k, typeof(Rigidbody2D), typeof(BoxCollider2D));
		Rigidbody2D rb = karo.GetComponent<Rigidbody2D>();
		rb.gravityScale = 0f; rb.mass = 100f; rb.angularDrag = 5f;
		karo.GetComponent<BoxCollider2D>().size = new Vector2(4, 1.5f);
		for (int i = 1; i <= nfarieb; i++) o(k + "/farba0" + i, typeof(SpriteRenderer));
		o(k + "/flames", typeof(ParticleSystem));
		o(k + "/vrak", typeof(Rigidbody2D)).SetActive(false);
		o(k + "/vybuch_moj").SetActive(false);
		o(k + "/motor", typeof(AudioSource));
		o(k + "/snd", typeof(AudioSource));
		scenes.gramec(k + "/gramec_predmet", "police01", "skid01");
		foreach (string w in "koleso_predne koleso_zadne koleso_bull1 koleso_bull2".Split(' '))
		{
			GameObject kolo = o(r + "/" + w, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(pseudolimit_koleso));
			kolo.GetComponent<Rigidbody2D>().gravityScale = 0f;
			// The wheels hang on the root beside the body: koleso_predne and koleso_bull1 go 1.5
			// left of pos, the other two 1.5 right, and all four 0.8 below.
			kolo.transform.position = pos + new Vector3(w.EndsWith("predne") || w.EndsWith("1") ? -1.5f : 1.5f, -0.8f, 0);
		}
		o(r + "/lifebar", typeof(SpriteRenderer), typeof(SortingGroup), typeof(bar2_skript)).GetComponent<bar2_skript>().target1 = karo.transform;
		o(r + "/lifebar/bar_zaklad", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().size = new Vector2(2, 0.3f);
		o(h + "/pasazieri", typeof(pasazieri_skript));
		// auto_skript goes on only after every child exists, and the druh script after it.
		root.AddComponent<auto_skript>();
		if (druh != null) root.AddComponent(druh);
		return root;
	}

	/// <summary>A tank's guns, bombs, touch detector, rockets, muzzle flash. Call after panko_builder.strely() (raketa01 is its rocket).</summary>
	public static void vyzbroj(GameObject root)
	{
		// The path is rebuilt from the holder's and the root's names, so root has to be one that
		// auto returned, built with at least one colour so that farba01 exists.
		string k = root.transform.parent.name + "/" + root.name + "/karoseria/farba01/";
		root.transform.Find("karoseria").GetComponent<Rigidbody2D>().drag = 1f; // the ground's friction
		foreach (string d in new[] { "delo01", "delo02" })
		{
			o(k + "tank_hlava/" + d, typeof(SpriteRenderer));
			Transform hlaven = o(k + "tank_hlava/" + d + "/hlaven01").transform;
			hlaven.localPosition = new Vector3(-2, 0.5f, 0);
			hlaven.localRotation = Quaternion.Euler(0, 0, 180); // points ahead (left)
		}
		o(k + "bod_tahania");
		o(k + "zabrana", typeof(BoxCollider2D)).SetActive(false);
		o(k + "ustie_bomba");
		// no collider: with no joints it would burst on the next bomb
		GameObject b = o(k + "bomba", typeof(Rigidbody2D), typeof(bomba_skript));
		b.GetComponent<Rigidbody2D>().gravityScale = 0f;
		foreach (string p in "maska prach_bomba vybuch_bomba lava_light mech_hit".Split(' ')) o(k + "bomba/" + p).SetActive(false);
		o(k + "bomba/raketa_snd", typeof(AudioSource));
		o(k + "bomba/zavazie", typeof(Rigidbody2D)).GetComponent<Rigidbody2D>().gravityScale = 0f;
		b.SetActive(false);
		BoxCollider2D det = o(k + "detektor", typeof(BoxCollider2D)).GetComponent<BoxCollider2D>();
		det.isTrigger = true;
		det.size = new Vector2(4, 2);
		// megatank_detektor only when the root already carries megatank_skript, which can come
		// only through auto's druh; otherwise tank_detektor.
		det.gameObject.AddComponent(root.GetComponent<megatank_skript>() != null ? typeof(megatank_detektor) : typeof(tank_detektor));
		o("zdroje/vybuch_moj_velmi_maly2").SetActive(false);
	}
}
