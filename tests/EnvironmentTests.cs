// Breakables, debris, explosions, ropes and wires, lifts and props.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EnvironmentTests
{
	/// <summary>
	/// seedko is set to 0 after the reset in every test, so no test depends on a value left by an
	/// earlier one.
	/// </summary>
	public EnvironmentTests() { hra.nova(); _moje.seedko = 0; }

	// A body without gravity and a box collider, at a point.
	static Rigidbody2D telo(string path, float x, float y, params System.Type[] more)
	{
		// The box collider type is appended to the extra types and the body type last, all passed
		// to Host.make. Gravity is then turned off, so the body stays where placed unless a test
		// pushes it.
		Rigidbody2D r = nove<Rigidbody2D>(path, more.Append(typeof(BoxCollider2D)).ToArray());
		r.transform.position = new Vector3(x, y, 0);
		r.gravityScale = 0;
		return r;
	}

	/// <summary>
	/// Makes the object at path with the extra components plus T, and returns its T.
	/// </summary>
	static T nove<T>(string path, params System.Type[] viac) where T : Component => Host.make(path, viac.Append(typeof(T)).ToArray()).GetComponent<T>();
	/// <summary>
	/// True if any AudioSource under the named object plays. The object must exist and be active,
	/// since a null from Find would throw here.
	/// </summary>
	static bool zvuci(string gramec) => GameObject.Find(gramec).GetComponentsInChildren<AudioSource>().Any(a => a.isPlaying);
	/// <summary>
	/// Only direct children of bordel whose name matches exactly, so callers include the "(Clone)"
	/// suffix.
	/// </summary>
	static Transform[] v_bordeli(string meno) => GameObject.Find("bordel").transform.Cast<Transform>().Where(t => t.name == meno).ToArray();

	[Fact]
	public void wooden_crate_falls_on_a_destroyer_breaks_into_splinters_scores_150_and_goes()
	{
		GameObject bedna = null;
		uroven.postav(3, null, () =>
		{
			// The ground carries nicitel_skript and is scaled 20 wide, so the crate dropped at x 2
			// lands on it.
			Host.make("zem", typeof(BoxCollider2D), typeof(nicitel_skript)).transform.localScale = new Vector3(20, 1, 1);
			bedna = Host.make("bedna_drevena", typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(PolygonCollider2D), typeof(rozbitie));
			bedna.transform.position = new Vector3(2, 3, 0);
			Host.make("bedna_drevena/TrailsWhite", typeof(ParticleSystem), typeof(ParticleSystemRenderer));
			scenes.gramec("bedna_drevena/crepiny_drevo/gramec", "drevo01", "drevo02");
			Host.make("bedna_drevena/crepiny_drevo/crepina", typeof(SpriteRenderer), typeof(Rigidbody2D));
			// Built inactive. After the break, four copies of its crepina show up in bordel.
			Host.make("bedna_drevena/crepiny_drevo", typeof(crepiny_skript)).SetActive(false);
		});

		// Waits up to 3 s for the crate's renderer to switch off, the first visible sign of the
		// break. One more frame lets the trail particles start.
		Assert.True(Host.until(() => !bedna.GetComponent<SpriteRenderer>().enabled, 3f));
		Host.frames(1);
		Assert.True(bedna.transform.Find("TrailsWhite").GetComponent<ParticleSystem>().isPlaying);
		Assert.Equal("SCORE: 150", GameObject.Find("Canvas/score_txt").GetComponent<TextMeshProUGUI>().text);
		Transform[] crepiny = v_bordeli("crepina(Clone)"); // copies of the shard flung in a fan
		Assert.Equal(4, crepiny.Length);
		Assert.Contains(crepiny, c => c.GetComponent<Rigidbody2D>().velocity.x > 3);
		Assert.Contains(crepiny, c => c.GetComponent<Rigidbody2D>().velocity.x < -3);
		Assert.True(zvuci("bedna_drevena/crepiny_drevo/gramec"));
		Host.seconds(5f);
		// By 5 s the crate itself is gone, and by 9 s its shards are gone too.
		Assert.True(bedna == null);
		Host.seconds(4f);
		Assert.Empty(v_bordeli("crepina(Clone)"));
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void chain_explosion_lights_parts_in_turn_and_its_blast_pushes_and_hurts()
	{
		Host.resource("krvavnicka01", Host.asset("krvavnicka01", typeof(SpriteRenderer), typeof(krvavnicka_skript)));
		Host.make("vybuch_postupny", typeof(vybuch_postupny_skript));
		for (int i = 0; i < 2; i++)
		{
			// Two parts of the chain blast sit 20 apart on x, each with a radius-3 trigger, and
			// only the second burns. Both start inactive, so the parent script has to switch them
			// on in turn.
			CircleCollider2D vlna = nove<CircleCollider2D>("vybuch_postupny/vybuch0" + i + "/tlakovka", typeof(tlakovka_skript));
			vlna.isTrigger = true; vlna.radius = 3;
			vlna.GetComponent<tlakovka_skript>().spalenie_panka = i == 1;
			vlna.transform.parent.position = new Vector3(20 * i, 0, 0);
			vlna.transform.parent.gameObject.SetActive(false);
		}
		// Around the first part at the origin, the barrel and the rex sit 1.5 to either side and a
		// post sits below. The post is made kinematic.
		Rigidbody2D sud = telo("sud", 1.5f, 0), rex = telo("trex", -1.5f, 0), pevny = telo("stlp", 0, -1.5f);
		pevny.isKinematic = true;
		auto_skript[] auta = new[] { "auto01", "heli01", "heli_bombarder01" }.Select((n, i) =>
		{
			// The three bodies sit at x -2, 0 and 2, y 1.5, all within 3 of the origin.
			// auto_skript sits on the parent, not on the karoseria body.
			telo(n + "/karoseria", -2 + 2 * i, 1.5f);
			return nove<auto_skript>(n);
		}).ToArray();
		panko_controller panko = telo("panko01", 1.5f, -1.5f, typeof(panko_controller)).GetComponent<panko_controller>();
		panko_controller[] ludia = new panko_controller[2]; // ragdolls: one by the blast, one by the burning blast
		for (int i = 0; i < 2; i++)
		{
			ludia[i] = nove<panko_controller>("panko1" + i);
			string kosti = "panko1" + i + "/ragdoll/hip_ragdoll";
			// target_skript links each hip body to its controller. The second ragdoll's hip, at x
			// 18.5, is only 1.5 from the second part at x 20.
			telo(kosti, 20 * i - 1.5f, -1.5f, typeof(target_skript)).GetComponent<target_skript>().target = ludia[i].transform;
			for (int k = 0; k < 6; k++) Host.make(kosti + "/bone/kus" + k, typeof(SpriteRenderer));
		}
		// Disabled, so their own updates do not run and the checks read only what the blast wrote
		// into the fields.
		foreach (Behaviour b in auta.Cast<Behaviour>().Concat(ludia).Append(panko)) b.enabled = false; // their fields take the damage

		// At 0.55 s only the first part has gone off. The barrel moves right, away from it, while
		// the rex and the post keep zero velocity.
		Host.seconds(0.55f);
		Assert.True(sud.velocity.x > 1);
		Assert.Equal(Vector2.zero, rex.velocity + pevny.velocity);
		Assert.Equal(new[] { -10f, -10f, 100f }, auta.Select(a => a.zivot));
		Assert.Equal((-20f, -20f, false, 100f), (panko.zivot, ludia[0].zivot, ludia[0].smrt_uhorenim, ludia[1].zivot)); // the second part not yet
		Assert.Contains(GameObject.Find("panko10").GetComponentsInChildren<SpriteRenderer>(), s => s.material.renderQueue == 3001); // blood decal
		Host.seconds(0.5f);
		// Half a second later the second part has gone off, and its burning blast marks the
		// ragdoll near it.
		Assert.True(ludia[1].smrt_uhorenim);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void fast_hit_on_tagged_ground_makes_sparks_or_dust_and_a_sound_but_a_slow_one_does_not()
	{
		// bordel must exist because the dust effect is moved under it on impact. The spark stays
		// on its barrel.
		Host.make("bordel");
		GameObject zem = Host.make("zem", typeof(BoxCollider2D));
		zem.tag = "teren";
		zem.transform.localScale = new Vector3(30, 1, 1);
		// Three barrels drop from y 2 onto ground tagged teren: metal at 10 units/s, the slow one
		// at 3 and the wooden one at 5.
		foreach (var (meno, x, v) in new[] { ("sud_kov", 0f, -10f), ("sud_pomaly", -5f, -3f), ("sud_dreveny", 5f, -5f) })
		{
			Rigidbody2D rb = telo(meno, x, 2);
			rb.velocity = new Vector2(0, v);
			bool drevo = meno == "sud_dreveny";
			if (drevo) rb.gameObject.AddComponent<kolizia_prach>().tagy = new[] { "teren" };
			else rb.gameObject.AddComponent<kolizia_iskra>().tagy = new[] { "teren" };
			scenes.gramec(meno + "/gramec", drevo ? new[] { "buch01", "mech_land" } : new[] { "metal01", "metal02", "metal03" });
			Host.make(meno + (drevo ? "/prach_sud" : "/iskra"), typeof(ParticleSystem));
		}

		Transform iskra = GameObject.Find("sud_kov/iskra").transform;
		Assert.True(Host.until(() => iskra.GetComponent<ParticleSystem>().isPlaying, 0.5f));
		// The ground is 1 tall and centred on 0, so the contact is at its top, near y 0.5.
		Assert.InRange(iskra.position.y, 0f, 0.5f); // at the contact
		Assert.True(zvuci("sud_kov/gramec"));
		Host.seconds(0.5f);
		Transform prach = GameObject.Find("bordel/prach_sud").transform;
		Assert.True(prach.GetComponent<ParticleSystem>().isPlaying);
		// The dust is placed at the wooden barrel's x.
		Assert.Equal(5f, prach.position.x, 3);
		Assert.True(zvuci("sud_dreveny/gramec"));
		Assert.False(GameObject.Find("sud_pomaly/iskra").GetComponent<ParticleSystem>().isPlaying || zvuci("sud_pomaly/gramec")); // slow: nothing
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void decals_sit_above_their_sprite_objects_come_from_zdroje_and_the_crosshair_flies_in()
	{
		// The camera is what the crosshairs' on-screen check uses below.
		scenes.camera();
		Host.make("bordel");
		SpriteRenderer farba = nove<SpriteRenderer>("auto01/karoseria/farba");
		farba.sortingLayerName = "auta"; farba.sortingOrder = 4; farba.sprite = new Sprite { name = "auto_farba" };
		// The scratch lands at the given world point. Both decals take the body's sorting layer
		// one order above it, 4 to 5.
		_moje.skrabanec(farba.transform, new Vector2(1, 0.5f));
		_moje.opekacka(farba.transform);
		Transform sk = farba.transform.Find("skrabanec01(Clone)"), op = farba.transform.Find("opekacka01(Clone)");
		Assert.Equal(new Vector3(1, 0.5f, 0), sk.position);
		Assert.All(new[] { sk, op }, d => Assert.Equal(("auta", 5), (d.GetComponent<SpriteRenderer>().sortingLayerName, d.GetComponent<SpriteRenderer>().sortingOrder)));
		Assert.Equal(farba.sprite, farba.GetComponent<SpriteMask>().sprite); // the scratch shows on the body only

		Host.make("zdroje/crepiny_auto", typeof(SpriteRenderer)).SetActive(false);
		// Copies the inactive template under zdroje into bordel, at the point and with a z
		// rotation in degrees.
		_moje.vytvor_objekt("crepiny_auto", new Vector2(3, 1), 90);
		Transform kopia = GameObject.Find("bordel/crepiny_auto_kopia_zdroje").transform;
		Assert.Equal((new Vector3(3, 1, 0), 90f), (kopia.position, Mathf.Round(kopia.eulerAngles.z)));

		// Both images start offset 3,3 from a crosshair at x 0 and x 40. The one on screen settles
		// at zero within 1 s and has faded to alpha 0 by 6 s.
		SpriteRenderer[] kriziky = new[] { 0f, 40f }.Select(x =>
		{
			Host.make("crosshair" + x, typeof(crosshair_skript)).transform.position = new Vector3(x, 0, 0);
			SpriteRenderer c = nove<SpriteRenderer>("crosshair" + x + "/cross_obr");
			c.transform.localPosition = new Vector3(3, 3, 0);
			return c;
		}).ToArray();
		Host.seconds(1f);
		Assert.Equal(Vector3.zero, kriziky[0].transform.localPosition);
		Host.seconds(5f);
		Assert.Equal(0f, kriziky[0].color.a);
		Assert.Equal(new Vector3(3, 3, 0), kriziky[1].transform.localPosition); // off screen it waits
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void rope_builds_its_linked_pieces_between_its_ends_and_draws_its_path_from_them_on_screen()
	{
		GameObject cam = scenes.camera();
		Host.make("trex");
		Rigidbody2D hak = nove<Rigidbody2D>("hak");
		// The template piece is 1 long, since its koniec is at local x 1. Ten pieces fill the 10
		// units between the rope's ends at -5 and 5; it is inactive, so only the copies act.
		nove<Rigidbody2D>("otyc/clanok_vzor", typeof(SpriteRenderer), typeof(BoxCollider2D)).gravityScale = 0;
		foreach (string k in new[] { "zaciatok", "koniec" }) nove<SpriteRenderer>("otyc/clanok_vzor/" + k).enabled = false;
		GameObject.Find("otyc/clanok_vzor/koniec").transform.localPosition = new Vector3(1, 0, 0);
		GameObject.Find("otyc/clanok_vzor").SetActive(false);
		GameObject lano = Host.make("otyc/lano", typeof(SpriteRenderer), typeof(lano_skript));
		lano.GetComponent<lano_skript>().objekt_zaciatok = hak.gameObject;
		Ferr2DT_PathTerrain ferr = nove<Ferr2DT_PathTerrain>("otyc/lano/lano_ferr");
		Host.make("otyc/lano/zaciatok").transform.localPosition = new Vector3(-5, 0, 0);
		Host.make("otyc/lano/koniec").transform.localPosition = new Vector3(5, 0, 0);

		Host.frames(1);
		GameObject[] clanky = Enumerable.Range(1, 10).Select(i => GameObject.Find("otyc/lano_clanok" + i)).ToArray();
		// The pieces are named from 1 under otyc. The second starts at -4, one length after the
		// start at -5.
		Assert.Equal(new Vector3(-4, 0, 0), clanky[1].transform.position);
		Assert.Equal(hak, clanky[0].GetComponent<HingeJoint2D>().connectedBody);
		Assert.Equal(clanky[4].GetComponent<Rigidbody2D>(), clanky[5].GetComponent<HingeJoint2D>().connectedBody);
		// The last piece gets a second hinge anchored at its koniec end, (1, 0).
		Assert.Equal(new Vector2(1, 0), clanky[9].GetComponents<HingeJoint2D>()[1].anchor);
		// One vertex more than the ten pieces.
		Assert.Equal(11, ferr.Path.pathVerts.Count);

		clanky[4].transform.position = new Vector3(0, -2, 0); // a piece swings: the path follows while on screen
		Host.frames(3);
		Assert.Equal(new Vector2(0, -2), ferr.built[4]);
		cam.transform.position = new Vector3(100, 0, -10);
		Host.frames(3);
		clanky[4].transform.position = new Vector3(0, -3, 0);
		Host.frames(3);
		// Once the camera is 100 away, moving the piece no longer updates the built path, which
		// keeps -2.
		Assert.Equal(new Vector2(0, -2), ferr.built[4]);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void lift_sounds_its_start_and_stop_and_meat_floats_in_its_jar_until_the_jar_breaks()
	{
		Rigidbody2D vytah = telo("vytah", 0, 0, typeof(vytah_skript));
		scenes.gramec("vytah/gramec", "elevator_start", "elevator_stop");
		AudioSource[] zvuk = GameObject.Find("vytah/gramec").GetComponentsInChildren<AudioSource>(); // start, stop
		Rigidbody2D skumavka = telo("skumavka", 5, 2);
		// Kinematic, so the jar stays at (5, 2), where the meat is held while it exists.
		skumavka.isKinematic = true;
		GameObject maso = Host.make("maso", typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(maso_skript));
		maso.transform.position = new Vector3(5, 2, 0);
		maso.GetComponent<maso_skript>().skumavka = skumavka;
		Animation anim = nove<Animation>("maso/maso_anim", typeof(SpriteRenderer));
		Host.make("maso/maso_snd", typeof(AudioSource)).SetActive(false);

		Host.seconds(0.5f);
		vytah.velocity = new Vector2(0, 1);
		Host.seconds(1.5f);
		// plays counts starts. After moving for 1.5 s there is one start and no stop; halting adds
		// one stop.
		Assert.Equal((1, 0), (zvuk[0].plays, zvuk[1].plays));
		vytah.velocity = Vector2.zero;
		Host.seconds(0.5f);
		Assert.Equal((1, 1), (zvuk[0].plays, zvuk[1].plays));

		Assert.Equal(new Vector3(5, 2, 0), maso.transform.position);
		Assert.True(anim.enabled && !maso.GetComponent<SpriteRenderer>().enabled);
		Object.Destroy(skumavka.gameObject); // the jar breaks
		Host.seconds(0.5f);
		// With the jar destroyed, the meat falls below y 1 within half a second, its animation
		// stops and its sound object turns on.
		Assert.True(maso.transform.position.y < 1);
		Assert.False(anim.enabled);
		Assert.True(GameObject.Find("maso/maso_snd").activeSelf);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void props_get_their_push_right_themselves_follow_their_target_and_take_their_start_alpha()
	{
		Rigidbody2D debna = telo("debna", 0, 0, typeof(aplikuj_silu));
		debna.GetComponent<aplikuj_silu>().force = new Vector2(10, 0);
		// Two lamps are tilted 60°, one at rest and one moving at 3. Within 0.3 s the resting one
		// leans back to 30–45°, while the moving one stays at 60.
		Rigidbody2D[] lampy = new[] { 0f, 3f }.Select(v =>
		{
			Rigidbody2D l = telo("lampa" + v, 10 + 10 * v, 0, typeof(vyvazuj_skript));
			l.transform.rotation = Quaternion.Euler(0, 0, 60);
			l.velocity = new Vector2(v, 0);
			return l;
		}).ToArray();
		Transform ciel = Host.make("ciel").transform;
		ciel.position = new Vector3(1, 2, 0);
		ciel.rotation = Quaternion.Euler(0, 0, 30);
		nove<nastav_transform>("nasledovnik").target = ciel;
		nove<nastav_parent>("dieta").target = ciel;
		// set_alpha is checked on a SpriteRenderer and on a UI Image under a Canvas.
		nove<set_alpha>("tien", typeof(SpriteRenderer)).alpha = 0.4f;
		Host.make("Canvas", typeof(Canvas));
		nove<set_alpha>("Canvas/panel", typeof(Image)).alpha = 0.6f;

		Host.seconds(0.3f);
		Assert.InRange(lampy[0].transform.eulerAngles.z, 30f, 45f);
		Assert.Equal(60f, lampy[1].transform.eulerAngles.z, 3); // too fast to right itself
		Transform n = GameObject.Find("nasledovnik").transform;
		Assert.Equal((new Vector3(1, 2, 0), 30f), (n.position, Mathf.Round(n.eulerAngles.z)));
		Assert.Equal(ciel, GameObject.Find("dieta").transform.parent);
		Assert.Equal(0.4f, GameObject.Find("tien").GetComponent<SpriteRenderer>().color.a, 3);
		Assert.Equal(0.6f, GameObject.Find("Canvas/panel").GetComponent<Image>().color.a, 3);

		Host.seconds(0.7f);
		Vector2 v1 = debna.velocity;
		Assert.InRange(v1.x, 4.8f, 5.4f);
		Host.seconds(1f);
		// The crate reaches about 5 by 1 s and then keeps exactly that velocity, so the push is
		// not applied the whole time.
		Assert.Equal(v1, debna.velocity);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void ignored_layers_and_names_do_not_collide_and_a_fast_prop_changes_layer()
	{
		GameObject stit = telo("stit", 0, 0, typeof(ignoruj_koliziu)).gameObject;
		stit.GetComponent<ignoruj_koliziu>().ignorovane_layers.Add("panko");
		stit.GetComponent<ignoruj_koliziu>().ignorovane_names.Add("strela");
		Collider2D panko = telo("panko01", 0, 3).GetComponent<Collider2D>(), strela = telo("strela01", 3, 0).GetComponent<Collider2D>(), stena = telo("stena", -3, 0).GetComponent<Collider2D>();
		panko.gameObject.layer = LayerMask.NameToLayer("panko");
		Collider2D s = stit.GetComponent<Collider2D>();
		Host.frames(1);
		// The panko layer and the name strela, which matches strela01, are ignored. stena matches
		// neither and still collides.
		Assert.True(Physics2D.GetIgnoreCollision(s, panko) && Physics2D.GetIgnoreCollision(s, strela));
		Assert.False(Physics2D.GetIgnoreCollision(s, stena));
		Collider2D neskor = telo("strela02", 0.5f, 0).GetComponent<Collider2D>(); // one made later is let go on its first touch
		Host.frames(2);
		Assert.True(Physics2D.GetIgnoreCollision(s, neskor));

		Rigidbody2D[] hodene = new[] { 5f, 1f }.Select(v =>
		{
			// The pieces are placed 50 and 10 along x so they never meet. Within two frames the
			// one at speed 5 is moved to layer objekt, while the one at 1 stays on Default.
			Rigidbody2D h = telo("kus" + v, 10 * v, 10, typeof(nastav_hladinu_po_rychlosti));
			h.velocity = new Vector2(v, 0);
			return h;
		}).ToArray();
		Host.frames(2);
		Assert.Equal(("objekt", "Default"), (LayerMask.LayerToName(hodene[0].gameObject.layer), LayerMask.LayerToName(hodene[1].gameObject.layer)));
		Assert.Empty(Host.exceptions);
	}
}
