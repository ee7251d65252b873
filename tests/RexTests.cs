// The rex: joysticks, moving, eating, biting, stomp, health and death, camera.
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using static uroven;

public class RexTests
{
	/// <summary>
	/// Every test starts from hra.nova(), so exact counts such as pocet_eaten and the score start
	/// from a fresh game.
	/// </summary>
	public RexTests() { hra.nova(); }

	/// <summary>
	/// GameObject.Find returns null for missing or inactive objects, so a wrong or hidden path
	/// throws here rather than failing an assertion.
	/// </summary>
	static T c<T>(string path) => GameObject.Find(path).GetComponent<T>();
	/// <summary>
	/// These look the object up on each use, so after a second stoj() they reach the new rex, not
	/// the old one.
	/// </summary>
	static GameObject rex => GameObject.Find("trex");
	static dino_controller dc => rex.GetComponent<dino_controller>();
	static Rigidbody2D rb => rex.GetComponent<Rigidbody2D>();
	static _ovladanie ov => c<_ovladanie>("Canvas/ovladanie");
	static Animator anim => c<Animator>("trex/trex_anim");
	static Animator huba => c<Animator>("trex/trex_anim/hips/spine/neck/head");
	static bool stav(string s) => anim.GetCurrentAnimatorStateInfo(0).IsName(s);
	/// <summary>
	/// Button 1 is the left stick at (-6, -3), any other index the right stick at (6, -3).
	/// </summary>
	static Vector2 btn(int i) => new Vector2(i == 1 ? -6 : 6, -3);

	static void dotyk(int prst, Vector2 svet, TouchPhase faza) { Host.touch(prst, Host.screen_of(svet), faza); Host.frames(1); }
	// A finger on button i dragged by v (world units); lifted, the knob's way home (0.4 s) waited out.
	static void paka(int i, Vector2 v) { dotyk(i, btn(i), TouchPhase.Began); dotyk(i, btn(i) + v, TouchPhase.Moved); Host.frames(2); }
	/// <summary>
	/// The finger is lifted at the button's home point, wherever it was dragged.
	/// </summary>
	static void pusti(int i) { dotyk(i, btn(i), TouchPhase.Ended); Host.seconds(0.4f); }

	// Level 3, the rex on a ground "poda" (no collision response here: gravityScale 0).
	static _game stoj(Action navyse = null) => postav(3, null, () =>
	{
		rb.gravityScale = 0;
		GameObject zem = o("objekty/zem", typeof(BoxCollider2D));
		zem.tag = "poda";
		zem.GetComponent<BoxCollider2D>().size = new Vector2(400, 1);
		zem.transform.position = new Vector3(0, -1.6f, 0);
		navyse?.Invoke();
	});

	static int hrane(string zvuk) => c<AudioSource>("trex/gramec/" + zvuk).plays;

	[Fact]
	public void joysticks_follow_touches()
	{
		_game g = stoj();
		Host.seconds(1);
		RectTransform kruh01 = c<RectTransform>("btn01/kruh01");
		Vector2 doma = kruh01.anchoredPosition;

		dotyk(5, new Vector2(0, 2), TouchPhase.Began); // not on a button: nothing
		Assert.False(ov.btn01_down || ov.btn02_down);
		dotyk(5, new Vector2(0, 2), TouchPhase.Ended);

		dotyk(1, btn(1) + new Vector2(0.5f, 0), TouchPhase.Began);
		Assert.True(ov.btn01_down && ov.btn01_pressed);
		// -6 + 0.5: the ring centres on where the finger landed.
		Assert.Equal(-5.5f, kruh01.position.x, 2); // the ring comes to the finger
		dotyk(1, btn(1) + new Vector2(3.5f, 0), TouchPhase.Moved);
		// A 3.5 drag still reads 1: the vector is clamped to unit length.
		Assert.Equal(1f, ov.joystick01_vec().x, 1); // the knob stays within the radius
		pusti(1);
		Assert.True(ov.btn01_released && !ov.btn01_down);
		Host.seconds(0.5f);
		Assert.Equal(doma, kruh01.anchoredPosition); // the ring goes home

		paka(2, new Vector2(0, 6)); // the invisible knob follows the finger beyond the ring
		// The 6-unit drag gives more than 3, well past the ring's unit radius.
		Assert.True(ov.joystick02_vec().y > 3f);
		pusti(2);

		g.failed_prid("x"); // failed: the rings fade
		Host.seconds(3);
		Assert.Equal(0f, kruh01.GetComponent<Image>().color.a, 2);

		g = stoj(); // a new run, ended well: the joysticks hide
		Host.seconds(1);
		// Kept before the run ends: once the joystick object goes inactive, GameObject.Find no
		// longer returns it and ov would throw.
		_ovladanie o = ov;
		g.zavolaj_well_done();
		Host.frames(2);
		Assert.False(o.gameObject.activeSelf);
	}

	[Fact]
	public void the_stick_walks_turns_jumps_crouches_and_aims()
	{
		stoj();
		Host.seconds(1);
		Assert.True(anim.GetBool("dotyk_poda"));

		paka(1, new Vector2(3, 0)); // right
		Host.seconds(2);
		// 12 is the top running speed; 0.01 allows for float error.
		Assert.True(rb.velocity.x > 5 && rb.velocity.x <= 12.01f && dc.facing_right && anim.GetFloat("Speed") > 5);
		pusti(1);

		paka(1, new Vector2(-3, 0)); // left: the rex turns and goes back
		Host.seconds(1);
		Assert.True(rex.transform.localScale.x < 0 && rb.velocity.x < 0);
		pusti(1);

		paka(1, new Vector2(0, -3)); // down: crouch
		Assert.Contains("cupni_dina", anim.triggers);
		pusti(1);

		paka(2, new Vector2(0, 3)); // right stick up: the crosshair rises
		// The crosshair sits 1.25 above the rex plus twice the drag; a drag of 3 puts it 7.25
		// above.
		Assert.Equal(rex.transform.position.y + 1.25f + 2 * 3, GameObject.Find("kukatko").transform.position.y, 1);
		pusti(2);

		paka(1, new Vector2(0, 3)); // up: jump
		Assert.True(stav("dino_jump"));
		Host.seconds(0.3f);
		Assert.True(rb.velocity.y > 1 && rex.transform.position.y > 0.5f);
	}

	// A civilian without a gun standing at x.
	static GameObject panko(float x) { o("strely"); return panko_builder.panko("objekty/panko01", new Vector3(x, 0, 0), 0); }

	[Fact]
	public void a_person_in_reach_is_caught_and_swallowed()
	{
		GameObject p = null;
		// The builder action runs inside postav, so p is assigned before stoj returns.
		stoj(() => p = panko(2));
		Host.seconds(1.2f);
		zahryzni();
		Assert.False(p.activeSelf); // caught
		pluj("huba_panko"); // let go again: swallowed
		Assert.Equal(1, _game.pocet_eaten);
		Assert.Equal("+250", c<TMPro.TextMeshPro>("bordel/skore_obj(Clone)/skore_anim").text);
		Assert.Empty(Host.exceptions);
	}

	// Button 2 pressed and let go: the jaw opens and closes, or spits what it holds (the test plays the controller's states).
	static void zahryzni() { paka(2, Vector2.zero); huba.Play("huba_otvorena"); Host.frames(2); dotyk(2, btn(2), TouchPhase.Ended); huba.Play("huba_zatvorena"); Host.frames(2); }
	/// <summary>
	/// The jaw state is set before the press, so the controller spits or swallows what that state
	/// holds.
	/// </summary>
	static void pluj(string stav) { huba.Play(stav); paka(2, Vector2.zero); pusti(2); }
	// A thing in the jaw's reach (bodies get gravityScale 0: nothing holds them up here).
	static GameObject vec(string meno, params Type[] c)
	{
		GameObject v = o("objekty/" + meno, c);
		v.AddComponent<BoxCollider2D>().isTrigger = true;
		// x 1.5 puts the thing in front of the jaw.
		v.transform.position = new Vector3(1.5f, 0, 0);
		foreach (Rigidbody2D r in v.GetComponents<Rigidbody2D>()) r.gravityScale = 0;
		return v;
	}

	[Fact]
	public void items_are_eaten_or_spat_out_cars_torn_and_rockets_spat_back()
	{
		_game g = stoj(() => vec("maso_na_zozratie"));
		Host.seconds(1.2f);
		zahryzni();
		Assert.True(GameObject.Find("predmet_zradlo/maso_na_zozratie").activeSelf); // in the jaw
		huba.GetComponent<krv_huba_skript>().akcia01(); // the chewing animation's event: blood
		Assert.True(c<ParticleSystem>("bordel/blood1").isPlaying);
		pluj("huba_predmet");
		Assert.Equal(150, g.score_level); // food is eaten

		GameObject sud = vec("sud_plechovy01", typeof(Rigidbody2D));
		Host.seconds(1);
		zahryzni();
		pluj("huba_predmet");
		Assert.True(sud.activeSelf && sud.GetComponent<Rigidbody2D>().velocity.x > 0); // a tin barrel is spat out
		Object.Destroy(sud);

		GameObject auto = o("objekty/auto01", typeof(auto_skript));
		auto.GetComponent<auto_skript>().enabled = false; // it stands: its run is the vehicles' job
		vec("auto01/karoseria");
		Host.seconds(1);
		zahryzni();
		// Unity's overloaded == reports a destroyed object as null, which Assert.Null on the
		// reference would not see.
		Assert.True(auto == null); // the body is torn off
		pluj("huba_predmet");
		Assert.NotNull(GameObject.Find("bordel/vrak")); // its wreck spat out
		// The barrel was spat out, not eaten, so it adds nothing to the 150.
		Assert.Equal(350, g.score_level); // 150 + 200: none for the barrel

		GameObject raketa = vec("raketa01", typeof(raketa_skript), typeof(Rigidbody2D), typeof(SpriteRenderer));
		raketa.GetComponent<raketa_skript>().moja_strela = false; // an enemy rocket coming at the rex
		// Turned 180 degrees, the rocket points left, at the rex.
		raketa.transform.rotation = Quaternion.Euler(0, 0, 180);
		o("objekty/raketa01/detektor_raketa", typeof(detektor_raketa));
		// The child objects the rocket script expects.
		foreach (string k in new[] { "chvost", "nitro_snd", "vybuch_moj" }) o("objekty/raketa01/" + k, typeof(ParticleSystem), typeof(AudioSource));
		zahryzni();
		pluj("huba_predmet_mala2");
		Assert.True(raketa.activeSelf && raketa.GetComponent<raketa_skript>().moja_strela && raketa.GetComponent<Rigidbody2D>().velocity.x > 5); // spat back as the rex's own
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void bites_free_the_tied_rex_break_wood_and_scratch_trucks()
	{
		GameObject lano = null;
		postav(1, null, () =>
		{
			rb.gravityScale = 0; // held by the rope, no ground here
			lano = vec("zeriav/kusavka_lano", typeof(HingeJoint2D));
			lano.GetComponent<HingeJoint2D>().connectedBody = rb;
			o("objekty/zeriav/zeriav_stojka_lava", typeof(Rigidbody2D));
			o("objekty/zeriav/zeriav_platforma/vyvazovatko");
			o("objekty/bite");
		});
		Host.seconds(1.2f);
		Assert.True(stav("dino_sputany")); // level 1: the rex starts tied
		zahryzni();
		// The same Unity null check: the rope's object is destroyed.
		Assert.True(lano == null); // the rope is bitten through: free
		Assert.True(stav("dino_falling"));
		Host.seconds(3);

		vec("bedna_drevena01", typeof(rozbitie), typeof(SpriteRenderer), typeof(PolygonCollider2D), typeof(Rigidbody2D));
		o("objekty/bedna_drevena01/TrailsWhite", typeof(ParticleSystem), typeof(Renderer));
		o("objekty/bedna_drevena01/crepiny_drevo").SetActive(false);
		Host.seconds(0.5f);
		zahryzni();
		// This test keeps no _game reference, so the score is read from the camera's _game.
		Assert.Equal(150, Camera.main.GetComponent<_game>().score_level); // a crate breaks
		Host.seconds(6);

		GameObject iskra = vec("kusavka_iskra");
		Host.seconds(0.5f);
		zahryzni();
		Assert.True(iskra == null); // bitten off
		Assert.True(c<ParticleSystem>("head/iskra_silna").isPlaying);

		auto_skript kamion = o("objekty/kamion", typeof(auto_skript), typeof(Rigidbody2D)).GetComponent<auto_skript>();
		kamion.kamion = true;
		kamion.enabled = false; // it stands
		kamion.GetComponent<Rigidbody2D>().gravityScale = 0;
		GameObject karo = vec("kamion/karoseria");
		o("objekty/kamion/karoseria/farba01", typeof(SpriteRenderer));
		Host.seconds(0.5f);
		zahryzni();
		// Compared to one decimal place; the truck keeps its body and is damaged, not removed.
		Assert.Equal(66, kamion.zivot, 1); // a truck is bitten, not eaten
		Assert.NotNull(karo.transform.Find("farba01/skrabanec01(Clone)"));
		Assert.NotNull(GameObject.Find("bordel/crepiny_auto_maly_pocet_kopia_zdroje"));
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void damage_flashes_the_bar_follows_and_death_brings_the_ragdoll_and_failed()
	{
		stoj(() => o("trex/trex_anim/hips/telo", typeof(SpriteRenderer)));
		Host.seconds(1);
		RectTransform vrch = c<RectTransform>("lifebar_rex/vrch");
		float plny = vrch.sizeDelta.x;
		// Life starts at 100, so 30 off leaves 70.
		dc.zivot -= 30; // a hit, as bullets do it
		dc.rex_bolest();
		_2dxFX_ColorRGB blesk = c<_2dxFX_ColorRGB>("hips/telo");
		Assert.True(blesk.enabled && hrane("au_rex02") == 1); // the flash and the cry
		// The flash is over within 0.6 s.
		Host.seconds(0.6f);
		Assert.False(blesk.enabled);
		// 70 of 100 left: the bar is 0.7 of its full width.
		Assert.Equal(plny * 0.7f, vrch.sizeDelta.x, 1); // the life bar follows life

		animacne_eventy_rex ev = anim.GetComponent<animacne_eventy_rex>(); // animation events
		ev.zahraj_shoot("mech_land");
		ev.vytvor_prach_landing();
		Assert.Equal(1, hrane("mech_land"));
		Assert.NotNull(GameObject.Find("prach_vzor(Clone)"));
		Assert.True(Camera.main.GetComponent<Awesome2DCamera>().shakeDuration > 0);

		dc.zivot = 0; // the last hit
		Host.seconds(0.3f);
		GameObject ragdoll = GameObject.Find("bordel/trex_ragdoll");
		Assert.NotNull(ragdoll); // the ragdoll replaces the rex
		Assert.Equal(1, hrane("smrt_rex01"));
		Host.seconds(0.5f);
		Assert.True(_game.failed_vybehlo && GameObject.Find("Canvas/failed"));
		Transform kost = ragdoll.transform.Find("r_foot_ragdoll");
		// Velocity times facing is negative: the feet fly against the way the rex faced.
		Assert.True(kost.GetComponent<Rigidbody2D>().velocity.x * rex.transform.localScale.x < 0); // the feet are kicked from under it
		Assert.True((kost.position - anim.transform.Find("iks/r_foot_ik").position).magnitude < 0.3f); // the rig follows the bones
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void the_camera_follows_looks_ahead_zooms_shakes_and_the_zones_and_background_move()
	{
		GameObject hory = null;
		stoj(() =>
		{
			GameObject z = o("objekty/zoom_zona", typeof(menic_zoom), typeof(BoxCollider2D));
			z.GetComponent<Collider2D>().isTrigger = true;
			z.transform.position = new Vector3(100, 0, 0);
			z.GetComponent<menic_zoom>().extra_zoom = 1;
			hory = o("pozadie_camera/pozadie01/hory", typeof(posuvanie_pozadia));
		});
		Camera cam = Camera.main;
		Awesome2DCamera a2 = cam.GetComponent<Awesome2DCamera>();
		Host.seconds(1.5f);
		// Facing right, the camera leads the rex by 2 units.
		Assert.Equal(rex.transform.position.x + 2, cam.transform.position.x, 1); // look-ahead to the right

		paka(1, new Vector2(3, 0));
		Host.seconds(2);
		Assert.True(cam.orthographicSize > 4.8f); // zooms out with speed
		// The background moves at -0.05 of the rex's x; at x 40 it sits at -2.
		Assert.Equal(-rex.transform.position.x * 0.05f, hory.transform.position.x, 2); // the background scrolls against the rex
		pusti(1);
		paka(1, new Vector2(-3, 0));
		Host.seconds(1);
		Assert.True(cam.transform.position.x < rex.transform.position.x - 1); // turned: looks ahead to the left
		pusti(1);

		_moje.zatras(1);
		Host.frames(1);
		// facing_offset2 is the lead the camera would hold still; any shake pulls it off that to
		// three decimals.
		Assert.NotEqual(rex.transform.position.x + a2.facing_offset2, cam.transform.position.x, 3); // shakes

		rb.velocity = Vector2.zero; // no ground friction here: the test stops it
		rex.transform.position = new Vector3(-39, 0, 0);
		Host.seconds(1);
		// The left edge rests on x -40, so the centre is half a view width inside: size 5 at 16:9
		// gives -40 + 8.89 = -31.11.
		Assert.Equal(-40 + cam.orthographicSize * cam.aspect, cam.transform.position.x, 1); // stays inside border_left

		rex.transform.position = new Vector3(100, 0, 0); // into the zoom zone
		Host.seconds(3);
		Assert.Equal(1, a2.extra_zoom);
		// x 80 lies outside the zone's collider at 100.
		rex.transform.position = new Vector3(80, 0, 0); // out: reset
		Host.seconds(3);
		Assert.Equal(0, a2.extra_zoom);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void landing_on_a_person_squashes_it()
	{
		GameObject p = null;
		stoj(() => p = panko(0.5f));
		p.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePosition; // held still (its fleeing is the people's job)
		Host.seconds(1);
		paka(1, new Vector2(0, 3)); // jump
		pusti(1);
		rb.gravityScale = 1; // the way back down (the ground does not stop it here)
		panko_controller pc = p.GetComponent<panko_controller>();
		// Waits up to 3 s for the fall to land on the person.
		Assert.True(Host.until(() => pc.zivot < 100, 3));
		Assert.Equal(49f, pc.zivot, 1);
		Assert.NotNull(pc.ragdoll2); // and falls
		Assert.Empty(Host.exceptions);
	}

	// A wide trigger zone around the rex.
	static GameObject zona(string meno, params Type[] c)
	{
		GameObject z = o("objekty/" + meno, c);
		BoxCollider2D b = z.AddComponent<BoxCollider2D>();
		b.isTrigger = true;
		// 400 by 4 keeps the rex inside the zone wherever the test moves it.
		b.size = new Vector2(400, 4);
		z.transform.position = rex.transform.position;
		return z;
	}

	[Fact]
	public void thin_platforms_slopes_and_zones()
	{
		EdgeCollider2D plosina = null;
		stoj(() =>
		{
			plosina = o("objekty/plosina", typeof(EdgeCollider2D)).GetComponent<EdgeCollider2D>();
			plosina.tag = "poda";
			plosina.points = new[] { new Vector2(-50, -1.4f), new Vector2(50, -1.4f) };
		});
		rb.constraints = RigidbodyConstraints2D.FreezePositionY; // the ground would hold it up
		Host.seconds(1);
		paka(1, new Vector2(0, -3)); // crouch on ground and platform together: stays
		anim.Play("dino_crawl"); // where cupni_dina leads
		Host.seconds(0.5f);
		// True once the platform's collision with the rex is ignored, that is, the rex drops
		// through.
		Func<bool> cez = () => Physics2D.GetIgnoreCollision(plosina, rex.GetComponent<Collider2D>());
		Assert.False(cez());
		Object.Destroy(GameObject.Find("objekty/zem"));
		Host.seconds(0.5f); // only the thin platform: drops through it
		Assert.True(cez());
		pusti(1);
		anim.Play("dino_idle");

		GameObject svah = zona("walker01", typeof(walker_vlastnosti));
		svah.transform.rotation = Quaternion.Euler(0, 0, 20);
		svah.GetComponent<walker_vlastnosti>().koef_spomalenia_vystup = 0.5f;
		paka(1, new Vector2(3, 0));
		Host.seconds(1.5f);
		Assert.Equal(20f, rex.transform.eulerAngles.z, 0); // the slope tilts the rex
		// The top bound is 10 × 0.6 × 0.5 × 1.2 = 3.6, plus 0.01; the 0.5 is the slope's
		// koef_spomalenia_vystup set above.
		Assert.InRange(rb.velocity.x, 0.5f, 10 * 0.6f * 0.5f * 1.2f + 0.01f); // and slows it going up
		Object.Destroy(svah);

		zona("pomaly", typeof(menic_rychlosti)).GetComponent<menic_rychlosti>().max_rychlost_x = 2;
		Host.seconds(1);
		// The bound is 2 + 70 × 0.02 = 3.4.
		Assert.InRange(rb.velocity.x, 0.5f, 2f + 70 * 0.02f); // the speed zone clamps it (the rex pushes once after)

		GameObject smerova = zona("smerova", typeof(SpriteRenderer), typeof(menic_smerova_platforma));
		smerova.transform.localScale = new Vector3(-1, 1, 1); // lets through going right only
		Host.frames(3);
		// Going right, the one-way platform turns its collider off.
		Assert.False(smerova.GetComponent<Collider2D>().enabled);
		pusti(1);

		zona("strop", typeof(menic_strop));
		Host.frames(2);
		// The zone puts the ceiling 2 above the rex.
		Assert.Equal(rex.transform.position.y + 2, dc.strop_y, 2); // the ceiling keeps the head under it
		paka(2, new Vector2(0, 3));
		Assert.True(GameObject.Find("trex/trex_anim/head_ik").transform.position.y <= dc.strop_y);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void rules_no_turn_with_the_jaw_held_clap_on_nothing_jump_only_from_the_ground()
	{
		stoj();
		Host.seconds(1.2f);
		paka(2, Vector2.zero);
		huba.Play("huba_otvorena");
		paka(1, new Vector2(-3, 0));
		// The rex faced right from the start; with the jaw open it keeps facing right.
		Assert.True(dc.facing_right); // the jaw held: it backs off without turning
		pusti(1);
		dotyk(2, btn(2), TouchPhase.Ended);
		huba.Play("huba_zatvorena");
		Host.frames(2);
		Assert.Equal(1, hrane("jaws_clap")); // closed on nothing: a clap

		rb.velocity = Vector2.zero;
		Object.Destroy(GameObject.Find("objekty/zem"));
		Host.seconds(0.5f);
		paka(1, new Vector2(0, 3)); // no ground: no jump
		Assert.False(stav("dino_jump"));
		// The y velocity stays 0, as nothing was pushed.
		Assert.Equal(0f, rb.velocity.y, 2);
		Assert.Empty(Host.exceptions);
	}
}
