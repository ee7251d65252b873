// Test helper: a vehicle as the game's prefabs hold it, built in code with just what auto_skript,
// bar2_skript and the vehicle scripts look up: a holder with the vehicle root (auto_skript + its kind's
// script; karoseria with colours farbaNN, flames, vrak, vybuch_moj, motor/snd/gramec_predmet; wheels; the
// life bar) and the sibling pasazieri (pasazieri_skript). No collision response in the stand-in: the
// bodies have gravityScale 0 (no ground to stand on); tests set velocities where driving needs it.
using UnityEngine;
using UnityEngine.Rendering;

public static class auto_builder
{
	static GameObject o(string path, params System.Type[] c) => Host.make(path, c);

	/// <summary>Vehicle "name" at pos under holder "auto_"+name, with the kind's script T (or none) and
	/// nfarieb colours. Returns the root (auto_skript on it); set inspector fields before the first frame.</summary>
	public static GameObject auto(string name, Vector3 pos, int nfarieb = 3, System.Type druh = null)
	{
		string h = "auto_" + name, r = h + "/" + name, k = r + "/karoseria";
		o(h).transform.position = pos;
		GameObject root = o(r);
		GameObject karo = o(k, typeof(Rigidbody2D), typeof(BoxCollider2D));
		karo.GetComponent<Rigidbody2D>().gravityScale = 0f;
		karo.GetComponent<Rigidbody2D>().mass = 100f;
		karo.GetComponent<Rigidbody2D>().angularDrag = 5f;
		karo.GetComponent<BoxCollider2D>().size = new Vector2(4, 1.5f);
		for (int i = 1; i <= nfarieb; i++) o(k + "/farba0" + i, typeof(SpriteRenderer));
		o(k + "/flames", typeof(ParticleSystem));
		o(k + "/vrak", typeof(Rigidbody2D)).SetActive(false);
		o(k + "/vybuch_moj").SetActive(false);
		o(k + "/motor", typeof(AudioSource));
		scenes.gramec(k + "/gramec_predmet", "police01", "skid01");
		o(k + "/snd", typeof(AudioSource));
		foreach (string w in new[] { "koleso_predne", "koleso_zadne", "koleso_bull1", "koleso_bull2" })
		{
			GameObject kolo = o(r + "/" + w, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(pseudolimit_koleso));
			kolo.GetComponent<Rigidbody2D>().gravityScale = 0f;
			kolo.transform.position = karo.transform.position + new Vector3(w.EndsWith("predne") || w.EndsWith("1") ? -1.5f : 1.5f, -0.8f, 0);
		}
		GameObject bar = o(r + "/lifebar", typeof(SpriteRenderer), typeof(SortingGroup), typeof(bar2_skript));
		o(r + "/lifebar/bar_zaklad", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().size = new Vector2(2, 0.3f);
		bar.GetComponent<bar2_skript>().target1 = karo.transform;
		o(h + "/pasazieri", typeof(pasazieri_skript));
		root.AddComponent<auto_skript>();
		if (druh != null) root.AddComponent(druh);
		return root;
	}

	/// <summary>The turret (delo01, delo02 with hlaven01), the pull point and, for the megatank, the
	/// barrier, the bomb mouth and the bomb pattern; the rocket patterns raketa01/raketa02 and the muzzle
	/// flash in zdroje; the body gets drag for the ground's friction. Call after panko_builder.strely().</summary>
	public static void vyzbroj(GameObject root)
	{
		string k = root.transform.parent.name + "/" + root.name + "/karoseria/farba01/";
		root.transform.Find("karoseria").GetComponent<Rigidbody2D>().drag = 1f; // stands in for the ground's friction
		foreach (string d in new[] { "delo01", "delo02" })
		{
			o(k + "tank_hlava/" + d, typeof(SpriteRenderer));
			Transform hlaven = o(k + "tank_hlava/" + d + "/hlaven01").transform;
			hlaven.localPosition = new Vector3(-2, 0.5f, 0);
			hlaven.localRotation = Quaternion.Euler(0, 0, 180); // the barrel points ahead (left)
		}
		o(k + "bod_tahania");
		o(k + "zabrana", typeof(BoxCollider2D)).SetActive(false);
		o(k + "ustie_bomba");
		// the bomb's weight (zavazie) would pull it along through a joint; joints do nothing here, so the
		// bomb has no collider (else each bomb would burst on the next one lobbed from the same spot)
		GameObject b = o(k + "bomba", typeof(Rigidbody2D), typeof(bomba_skript));
		b.GetComponent<Rigidbody2D>().gravityScale = 0f;
		foreach (string p in new[] { "maska", "prach_bomba", "vybuch_bomba", "lava_light", "mech_hit" }) o(k + "bomba/" + p).SetActive(false);
		o(k + "bomba/raketa_snd", typeof(AudioSource));
		o(k + "bomba/zavazie", typeof(Rigidbody2D)).GetComponent<Rigidbody2D>().gravityScale = 0f;
		b.SetActive(false);
		GameObject det = o(k + "detektor", typeof(BoxCollider2D));
		det.GetComponent<BoxCollider2D>().isTrigger = true;
		det.GetComponent<BoxCollider2D>().size = new Vector2(4, 2);
		det.AddComponent(root.GetComponent<megatank_skript>() != null ? typeof(megatank_detektor) : typeof(tank_detektor));
		Transform strely = GameObject.Find("strely").transform;
		if (strely.Find("raketa01") == null)
		{
			GameObject r1 = Object.Instantiate(strely.Find("raketa02").gameObject);
			r1.name = "raketa01";
			r1.transform.SetParent(strely, false);
		}
		o("zdroje/vybuch_moj_velmi_maly2").SetActive(false);
	}
}
