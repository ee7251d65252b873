// J41–J43: breakables, debris, explosions, ropes and wires, lifts and props.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EnvironmentTests
{
	public EnvironmentTests() { hra.nova(); _moje.seedko = 0; }

	/// <summary>Level 1 with just what _game looks up (its level asks for 5 eaten), then the test's objects.</summary>
	static void uroven(System.Action viac)
	{
		Host.scene("level001", () =>
		{
			Host.make("pozadie_camera/pozadie01");
			Host.make("Canvas", typeof(Canvas));
			foreach (string s in new[] { "left", "right" }) Host.make("Canvas/textboxy/textbox_" + s + "/sipka", typeof(Image));
			foreach (string t in new[] { "textboxy/textbox_left", "textboxy/textbox_right", "scalovacka/eaten_txt", "scalovacka/level_txt", "score_txt" })
				Host.make("Canvas/" + t, typeof(TextMeshProUGUI));
			Host.make("Canvas/options_menu/options_pozadie", typeof(Image));
			Host.make("Canvas/failed"); Host.make("Canvas/ovladanie");
			scenes.gramec("Canvas/gramec", "melodia2_1");
			Host.make("Canvas_zakrytie", typeof(Canvas)); Host.make("Canvas_zakrytie/zakrytie", typeof(Image));
			Host.make("zdroje/skore_obj/skore_anim", typeof(TextMeshPro));
			Host.make("zdroje/skore_obj").SetActive(false);
			Host.make("bordel"); Host.make("trex");
			GameObject cam = scenes.camera();
			cam.AddComponent<vlastnosti_leveliek_skript>().vlastnost_levelky[1].vlastne_to_eat = 5;
			cam.AddComponent<_game>();
			viac();
		});
		Host.load("level001");
	}

	/// <summary>A body without gravity and a box collider, at a point.</summary>
	static Rigidbody2D telo(string path, float x, float y, params System.Type[] more)
	{
		GameObject g = Host.make(path, more.Concat(new[] { typeof(Rigidbody2D), typeof(BoxCollider2D) }).ToArray());
		g.transform.position = new Vector3(x, y, 0);
		g.GetComponent<Rigidbody2D>().gravityScale = 0;
		return g.GetComponent<Rigidbody2D>();
	}

	static bool zvuci(string gramec) => GameObject.Find(gramec).GetComponentsInChildren<AudioSource>().Any(a => a.isPlaying);
	static Transform[] v_bordeli(string meno) => GameObject.Find("bordel").transform.Cast<Transform>().Where(t => t.name == meno).ToArray();

	[Fact]
	public void J41_wooden_crate_falls_on_a_destroyer_breaks_into_splinters_scores_150_and_goes()
	{
		GameObject bedna = null;
		uroven(() =>
		{
			Host.make("zem", typeof(BoxCollider2D), typeof(nicitel_skript)).transform.localScale = new Vector3(20, 1, 1);
			bedna = Host.make("bedna_drevena", typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(PolygonCollider2D), typeof(rozbitie));
			bedna.transform.position = new Vector3(2, 3, 0);
			Host.make("bedna_drevena/TrailsWhite", typeof(ParticleSystem), typeof(ParticleSystemRenderer));
			scenes.gramec("bedna_drevena/crepiny_drevo/gramec", "drevo01", "drevo02");
			Host.make("bedna_drevena/crepiny_drevo/crepina", typeof(SpriteRenderer), typeof(Rigidbody2D));
			Host.make("bedna_drevena/crepiny_drevo", typeof(crepiny_skript)).SetActive(false);
		});

		Assert.True(Host.until(() => !bedna.GetComponent<SpriteRenderer>().enabled, 3f));
		Host.frames(1);
		Assert.False(bedna.GetComponent<PolygonCollider2D>().enabled);
		ParticleSystem vybuch = bedna.transform.Find("TrailsWhite").GetComponent<ParticleSystem>();
		Assert.True(vybuch.isPlaying && vybuch.GetComponent<Renderer>().sortingLayerName == "teren");
		Assert.Equal("SCORE: 150", GameObject.Find("Canvas/score_txt").GetComponent<TextMeshProUGUI>().text);
		Assert.Equal("+150", v_bordeli("skore_obj(Clone)").Single().Find("skore_anim").GetComponent<TextMeshPro>().text);

		// the splinters: copies of the shard flung in a fan, spinning
		Transform[] crepiny = v_bordeli("crepina(Clone)");
		Assert.Equal(5, crepiny.Length);
		Assert.All(crepiny, c => Assert.NotEqual(0f, c.GetComponent<Rigidbody2D>().angularVelocity));
		Assert.Contains(crepiny, c => c.GetComponent<Rigidbody2D>().velocity.x > 3);
		Assert.Contains(crepiny, c => c.GetComponent<Rigidbody2D>().velocity.x < -3);
		Assert.True(zvuci("bedna_drevena/crepiny_drevo/gramec"));

		Host.seconds(5f);
		Assert.True(bedna == null);
		Host.seconds(4f);
		Assert.Empty(v_bordeli("crepina(Clone)"));
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void J41_chain_explosion_lights_parts_in_turn_and_its_blast_pushes_and_hurts()
	{
		Host.resource("krvavnicka01", Host.asset("krvavnicka01", typeof(SpriteRenderer), typeof(krvavnicka_skript)));
		GameObject retaz = Host.make("vybuch_postupny", typeof(vybuch_postupny_skript));
		for (int i = 0; i < 2; i++)
		{
			GameObject vlna = Host.make("vybuch_postupny/vybuch0" + i + "/tlakovka", typeof(CircleCollider2D), typeof(tlakovka_skript));
			vlna.GetComponent<CircleCollider2D>().isTrigger = true;
			vlna.GetComponent<CircleCollider2D>().radius = 3;
			vlna.GetComponent<tlakovka_skript>().spalenie_panka = i == 1;
			vlna.transform.parent.position = new Vector3(20 * i, 0, 0);
			vlna.transform.parent.gameObject.SetActive(false);
		}
		Rigidbody2D sud = telo("sud", 1.5f, 0), rex = telo("trex", -1.5f, 0), pevny = telo("stlp", 0, -1.5f);
		pevny.isKinematic = true;
		auto_skript[] auta = new[] { "auto01", "heli01", "heli_bombarder01" }.Select((n, i) =>
		{
			telo(n + "/karoseria", -2 + 2 * i, 1.5f);
			return Host.make(n, typeof(auto_skript)).GetComponent<auto_skript>();
		}).ToArray();
		panko_controller panko = telo("panko01", 1.5f, -1.5f, typeof(panko_controller)).GetComponent<panko_controller>();
		// ragdolls of two people: one by the blast, one by the burning blast, each with its limbs' sprites
		panko_controller[] ludia = new panko_controller[2];
		for (int i = 0; i < 2; i++)
		{
			ludia[i] = Host.make("panko1" + i, typeof(panko_controller)).GetComponent<panko_controller>();
			string kosti = "panko1" + i + "/ragdoll/hip_ragdoll";
			telo(kosti, 20 * i - 1.5f, -1.5f, typeof(target_skript)).GetComponent<target_skript>().target = ludia[i].transform;
			for (int k = 0; k < 6; k++) Host.make(kosti + "/bone/kus" + k, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sortingOrder = 10 + k;
		}
		// the people's and cars' own scripts are not under test: their fields take the damage
		foreach (Behaviour b in auta.Cast<Behaviour>().Concat(ludia).Append(panko)) b.enabled = false;

		Host.seconds(0.55f);
		Assert.True(retaz.transform.Find("vybuch00").gameObject.activeSelf);
		Assert.False(retaz.transform.Find("vybuch01").gameObject.activeSelf);
		Assert.True(sud.velocity.x > 1 && Mathf.Abs(sud.velocity.y) < 0.01f);
		Assert.Equal(Vector2.zero, rex.velocity + pevny.velocity);
		Assert.Equal(new[] { -10f, -10f, 100f }, auta.Select(a => a.zivot));
		Assert.Equal((-20f, -20f, false), (panko.zivot, ludia[0].zivot, ludia[0].smrt_uhorenim));
		SpriteRenderer krvava = GameObject.Find("panko10/ragdoll/hip_ragdoll").GetComponentsInChildren<SpriteRenderer>().First(s => s.transform.Find("krvavnicka01(Clone)") != null);
		Assert.Equal(krvava.sortingOrder + 1, krvava.transform.Find("krvavnicka01(Clone)").GetComponent<SpriteRenderer>().sortingOrder);
		Assert.Equal(3001, krvava.material.renderQueue);
		Host.seconds(0.5f);
		Assert.True(retaz.transform.Find("vybuch01").gameObject.activeSelf);
		Assert.True(ludia[1].smrt_uhorenim);
		Assert.Contains(GameObject.Find("panko11/ragdoll/hip_ragdoll").GetComponentsInChildren<SpriteRenderer>(), s => s.name == "opekacka01(Clone)");
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void J41_fast_hit_on_tagged_ground_makes_sparks_or_dust_and_a_sound_but_a_slow_one_does_not()
	{
		Host.make("bordel");
		GameObject zem = Host.make("zem", typeof(BoxCollider2D));
		zem.tag = "teren";
		zem.transform.localScale = new Vector3(30, 1, 1);
		foreach (var (meno, x, v) in new[] { ("sud_kov", 0f, -10f), ("sud_pomaly", -5f, -3f), ("sud_dreveny", 5f, -5f) })
		{
			Rigidbody2D rb = telo(meno, x, 2);
			rb.velocity = new Vector2(0, v);
			if (meno == "sud_dreveny")
			{
				rb.gameObject.AddComponent<kolizia_prach>().tagy = new[] { "teren" };
				scenes.gramec(meno + "/gramec", "buch01", "mech_land");
				Host.make(meno + "/prach_sud", typeof(ParticleSystem));
			}
			else
			{
				rb.gameObject.AddComponent<kolizia_iskra>().tagy = new[] { "teren" };
				scenes.gramec(meno + "/gramec", "metal01", "metal02", "metal03");
				Host.make(meno + "/iskra", typeof(ParticleSystem));
			}
		}

		Transform iskra = GameObject.Find("sud_kov/iskra").transform;
		Assert.True(Host.until(() => iskra.GetComponent<ParticleSystem>().isPlaying, 0.5f));
		Assert.Equal(0f, iskra.position.x, 3);
		Assert.InRange(iskra.position.y, 0f, 0.5f);
		Assert.True(zvuci("sud_kov/gramec"));
		Host.seconds(0.5f);
		Transform prach = GameObject.Find("bordel/prach_sud").transform;
		Assert.True(prach.GetComponent<ParticleSystem>().isPlaying);
		Assert.Equal(5f, prach.position.x, 3);
		Assert.True(zvuci("sud_dreveny/gramec"));
		// a slow hit: no sparks, no sound
		Assert.False(GameObject.Find("sud_pomaly/iskra").GetComponent<ParticleSystem>().isPlaying);
		Assert.False(zvuci("sud_pomaly/gramec"));
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void J41_decals_sit_above_their_sprite_objects_come_from_zdroje_and_the_crosshair_flies_in()
	{
		scenes.camera();
		Host.make("bordel");
		SpriteRenderer farba = Host.make("auto01/karoseria/farba", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
		farba.sortingLayerName = "auta"; farba.sortingOrder = 4; farba.sprite = new Sprite { name = "auto_farba" };
		_moje.skrabanec(farba.transform, new Vector2(1, 0.5f));
		_moje.opekacka(farba.transform);
		Transform sk = farba.transform.Find("skrabanec01(Clone)"), op = farba.transform.Find("opekacka01(Clone)");
		Assert.Equal(new Vector3(1, 0.5f, 0), sk.position);
		Assert.All(new[] { sk, op }, d => Assert.Equal(("auta", 5), (d.GetComponent<SpriteRenderer>().sortingLayerName, d.GetComponent<SpriteRenderer>().sortingOrder)));
		Assert.Equal(farba.sprite, farba.GetComponent<SpriteMask>().sprite); // and a sorting group, so the scratch shows on the body only

		Host.make("zdroje/crepiny_auto", typeof(SpriteRenderer)).SetActive(false);
		_moje.vytvor_objekt("crepiny_auto", new Vector2(3, 1), 90);
		GameObject kopia = GameObject.Find("bordel/crepiny_auto_kopia_zdroje");
		Assert.Equal(new Vector3(3, 1, 0), kopia.transform.position);
		Assert.Equal(90f, kopia.transform.eulerAngles.z, 2);

		GameObject[] kriziky = new[] { 0f, 40f }.Select(x =>
		{
			GameObject c = Host.make("crosshair" + x, typeof(crosshair_skript));
			c.transform.position = new Vector3(x, 0, 0);
			Host.make("crosshair" + x + "/cross_obr", typeof(SpriteRenderer)).transform.localPosition = new Vector3(3, 3, 0);
			return c.transform.Find("cross_obr").gameObject;
		}).ToArray();
		Host.seconds(1f);
		Assert.Equal(Vector3.zero, kriziky[0].transform.localPosition);
		Host.seconds(5f);
		Assert.Equal(0f, kriziky[0].GetComponent<SpriteRenderer>().color.a);
		// off screen the marker waits where it is
		Assert.Equal(new Vector3(3, 3, 0), kriziky[1].transform.localPosition);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void J42_rope_builds_its_linked_pieces_between_its_ends_and_draws_its_path_from_them_on_screen()
	{
		GameObject cam = scenes.camera();
		Host.make("trex");
		Rigidbody2D hak = Host.make("hak", typeof(Rigidbody2D)).GetComponent<Rigidbody2D>();
		Host.make("otyc/clanok_vzor", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Rigidbody2D)).GetComponent<Rigidbody2D>().gravityScale = 0;
		foreach (string k in new[] { "zaciatok", "koniec" }) Host.make("otyc/clanok_vzor/" + k, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().enabled = false;
		GameObject.Find("otyc/clanok_vzor/koniec").transform.localPosition = new Vector3(1, 0, 0);
		GameObject.Find("otyc/clanok_vzor").SetActive(false);
		GameObject lano = Host.make("otyc/lano", typeof(SpriteRenderer), typeof(lano_skript));
		lano.GetComponent<SpriteRenderer>().sortingLayerName = "objekt"; lano.GetComponent<SpriteRenderer>().sortingOrder = 3;
		lano_skript ls = lano.GetComponent<lano_skript>();
		ls.objekt_zaciatok = hak.gameObject; ls.ukaz_klbik_zaciatok = true;
		Ferr2DT_PathTerrain ferr = Host.make("otyc/lano/lano_ferr", typeof(Ferr2DT_PathTerrain)).GetComponent<Ferr2DT_PathTerrain>();
		Host.make("otyc/lano/zaciatok").transform.localPosition = new Vector3(-5, 0, 0);
		Host.make("otyc/lano/koniec").transform.localPosition = new Vector3(5, 0, 0);
		// the wire: a Ferr2D path bent in its middle
		Ferr2DT_PathTerrain drot = Host.make("drot01", typeof(drot01_skript), typeof(Ferr2DT_PathTerrain)).GetComponent<Ferr2DT_PathTerrain>();
		drot.Path.pathVerts.AddRange(new[] { new Vector2(0, 3), new Vector2(4, 2), new Vector2(8, 3) });

		Host.frames(1);
		GameObject[] clanky = Enumerable.Range(1, 10).Select(i => GameObject.Find("otyc/lano_clanok" + i)).ToArray();
		Assert.Equal(new Vector3(-4, 0, 0), clanky[1].transform.position);
		Assert.Null(GameObject.Find("otyc/clanok_vzor"));
		Assert.False(lano.GetComponent<SpriteRenderer>().enabled);
		Assert.Equal(hak, clanky[0].GetComponent<HingeJoint2D>().connectedBody);
		Assert.Equal(clanky[4].GetComponent<Rigidbody2D>(), clanky[5].GetComponent<HingeJoint2D>().connectedBody);
		Assert.Equal(new Vector2(1, 0), clanky[9].GetComponents<HingeJoint2D>()[1].anchor);
		Assert.Equal(("objekt", 13), (clanky[0].transform.Find("zaciatok").GetComponent<Renderer>().sortingLayerName, clanky[0].transform.Find("zaciatok").GetComponent<Renderer>().sortingOrder));
		Assert.Equal(11, ferr.Path.pathVerts.Count);

		// a piece swings: the drawn path follows it while the rope is on screen
		clanky[4].transform.position = new Vector3(0, -2, 0);
		Host.frames(3);
		Assert.Equal(new Vector2(0, -2), ferr.built[4]);
		Assert.Equal(new Vector2(5, 0), ferr.built[10]);
		cam.transform.position = new Vector3(100, 0, -10);
		Host.frames(3);
		clanky[4].transform.position = new Vector3(0, -3, 0);
		Host.frames(3);
		Assert.Equal(new Vector2(0, -2), ferr.built[4]);
		Assert.Equal(new Vector2(4, 2), drot.Path.pathVerts[1]);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void J43_lift_sounds_its_start_and_stop_and_meat_floats_in_its_jar_until_the_jar_breaks()
	{
		Rigidbody2D vytah = telo("vytah", 0, 0, typeof(vytah_skript));
		scenes.gramec("vytah/gramec", "elevator_start", "elevator_stop");
		AudioSource start = GameObject.Find("elevator_start").GetComponent<AudioSource>(), stop = GameObject.Find("elevator_stop").GetComponent<AudioSource>();
		Rigidbody2D skumavka = telo("skumavka", 5, 2);
		skumavka.isKinematic = true;
		GameObject maso = Host.make("maso", typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(maso_skript));
		maso.transform.position = new Vector3(5, 2, 0);
		maso.GetComponent<maso_skript>().skumavka = skumavka;
		Animation anim = Host.make("maso/maso_anim", typeof(Animation), typeof(SpriteRenderer)).GetComponent<Animation>();
		Host.make("maso/maso_snd", typeof(AudioSource)).SetActive(false);

		Host.seconds(0.5f);
		Assert.Equal((0, 0), (start.plays, stop.plays));
		vytah.velocity = new Vector2(0, 1);
		Host.seconds(1.5f);
		Assert.Equal((1, 0), (start.plays, stop.plays));
		vytah.velocity = Vector2.zero;
		Host.seconds(0.5f);
		Assert.Equal((1, 1), (start.plays, stop.plays));

		Assert.Equal(new Vector3(5, 2, 0), maso.transform.position);
		Assert.True(anim.enabled);
		Assert.InRange(anim["maso_plavajuce"].time, 0f, 5f);
		Assert.False(maso.GetComponent<SpriteRenderer>().enabled);
		Object.Destroy(skumavka.gameObject); // the jar breaks
		Host.seconds(0.5f);
		Assert.True(maso.transform.position.y < 1);
		Assert.False(anim.enabled);
		Assert.Equal("poda", anim.GetComponent<SpriteRenderer>().sortingLayerName);
		Assert.True(GameObject.Find("maso/maso_snd").activeSelf);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void J43_props_get_their_push_right_themselves_follow_their_target_and_take_their_start_alpha()
	{
		Rigidbody2D debna = telo("debna", 0, 0, typeof(aplikuj_silu), typeof(predmet_vlastnosti));
		debna.GetComponent<aplikuj_silu>().force = new Vector2(10, 0);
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
		Host.make("nasledovnik", typeof(nastav_transform)).GetComponent<nastav_transform>().target = ciel;
		Host.make("dieta", typeof(nastav_parent)).GetComponent<nastav_parent>().target = ciel;
		Host.make("tien", typeof(SpriteRenderer), typeof(set_alpha)).GetComponent<set_alpha>().alpha = 0.4f;
		Host.make("Canvas", typeof(Canvas));
		Host.make("Canvas/panel", typeof(Image), typeof(set_alpha)).GetComponent<set_alpha>().alpha = 0.6f;

		Host.seconds(0.3f);
		Assert.InRange(lampy[0].transform.eulerAngles.z, 30f, 45f);
		Assert.True(lampy[0].angularVelocity < 0);
		Assert.Equal(60f, lampy[1].transform.eulerAngles.z, 3); // too fast to right itself
		Assert.Equal(new Vector3(1, 2, 0), GameObject.Find("nasledovnik").transform.position);
		Assert.Equal(30f, GameObject.Find("nasledovnik").transform.eulerAngles.z, 3);
		Assert.Equal(ciel, GameObject.Find("ciel/dieta").transform.parent);
		Assert.Equal(0.4f, GameObject.Find("tien").GetComponent<SpriteRenderer>().color.a, 3);
		Assert.Equal(0.6f, GameObject.Find("Canvas/panel").GetComponent<Image>().color.a, 3);

		Host.seconds(0.7f);
		Vector2 v1 = debna.velocity;
		Assert.InRange(v1.x, 4.8f, 5.4f);
		Host.seconds(1f);
		Assert.Equal(v1, debna.velocity);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void J43_ignored_layers_and_names_do_not_collide_and_a_fast_prop_changes_layer()
	{
		GameObject stit = telo("stit", 0, 0, typeof(ignoruj_koliziu)).gameObject;
		stit.GetComponent<ignoruj_koliziu>().ignorovane_layers.Add("panko");
		stit.GetComponent<ignoruj_koliziu>().ignorovane_names.Add("strela");
		Collider2D panko = telo("panko01", 0, 3).GetComponent<Collider2D>(), strela = telo("strela01", 3, 0).GetComponent<Collider2D>(), stena = telo("stena", -3, 0).GetComponent<Collider2D>();
		panko.gameObject.layer = LayerMask.NameToLayer("panko");
		Collider2D s = stit.GetComponent<Collider2D>();
		Host.frames(1);
		Assert.True(Physics2D.GetIgnoreCollision(s, panko));
		Assert.True(Physics2D.GetIgnoreCollision(s, strela));
		Assert.False(Physics2D.GetIgnoreCollision(s, stena));
		// one made later is let go on its first touch
		Collider2D neskor = telo("strela02", 0.5f, 0).GetComponent<Collider2D>();
		Host.frames(2);
		Assert.True(Physics2D.GetIgnoreCollision(s, neskor));
		Assert.False(s.IsTouching(neskor));

		Rigidbody2D[] hodene = new[] { 5f, 1f }.Select(v =>
		{
			Rigidbody2D h = telo("kus" + v, 10 * v, 10, typeof(nastav_hladinu_po_rychlosti));
			h.velocity = new Vector2(v, 0);
			return h;
		}).ToArray();
		Host.frames(2);
		Assert.Equal("objekt", LayerMask.LayerToName(hodene[0].gameObject.layer));
		Assert.Equal("Default", LayerMask.LayerToName(hodene[1].gameObject.layer));
		Assert.Empty(Host.exceptions);
	}
}
