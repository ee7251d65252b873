// Test helper: a level as the game's level scenes hold it, built in code with just the objects the
// level's scripts look up (camera with _game, HUD canvas, joysticks, the rex and its parts, zdroje,
// bordel, borders). uroven.postav(n) registers "levelNNN" and loads it.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class uroven
{
	/// <summary>
	/// Sound names split on single spaces; the same array feeds both the HUD's gramec and the rex's
	/// gramec, and a doubled space would add an empty name.
	/// </summary>
	public static readonly string[] zvuky = ("melodia2_1 melodia2_2 melodia3_1 melodia3_2 potlesk1 svih3 blesk positivewin respawn " +
		"au_rex02 hlt_rex01 jaws_clap maso01 maso02 maso03 smrt_rex01 reload metal_break2 minigun_stop2 hit_zem mech_land buch buch01 " +
		"vybuch_big metal01 metal02 metal03 metal_break rev_rex01 rev_rex02 rev_rex03 lano").Split(' ');

	/// <summary>Makes an object at a path with components; a Canvas child gets a RectTransform.</summary>
	public static GameObject o(string path, params Type[] c) => Host.make(path, c);

	/// <summary>
	/// Makes the object through o and returns its TextMeshProUGUI component rather than the
	/// GameObject, so callers can set the text directly.
	/// </summary>
	public static TextMeshProUGUI text(string path) => o(path, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();

	/// <summary>Registers level n (with its properties set by nastav, as the inspector does) and loads it.</summary>
	public static _game postav(int n, Action<vlastnosti_levelky> nastav = null, Action navyse = null)
	{
		// The "000" format pads to at least three digits: n = 7 gives "level007", n = 42 gives
		// "level042", and n = 1234 stays "level1234".
		string meno = "level" + n.ToString("000");
		// The builder runs scena first and navyse after it, so navyse can find and change any
		// object that scena made.
		Host.scene(meno, () =>
		{
			scena(n, nastav);
			navyse?.Invoke();
		});
		// The in-between and menu scenes are registered on every call, next to the level, before
		// anything is loaded.
		Host.scene("_scene_medzi", scenes.medzi);
		Host.scene("_menu", scenes.menu);
		// Loading comes after all three registrations, so the level's builder is already known
		// under meno.
		Host.load(meno);
		// Relies on the camera made by scenes.camera in scena being Camera.main, since that camera
		// carries _game.
		return Camera.main.GetComponent<_game>();
	}

	/// <summary>
	/// Builds the level in a fixed order: the camera and its scripts, the background, borders and
	/// resource templates, then hud and finally rex.
	/// </summary>
	public static void scena(int n, Action<vlastnosti_levelky> nastav)
	{
		GameObject cam = scenes.camera();
		cam.AddComponent<vlastnosti_leveliek_skript>();
		// The properties script is added first so its list exists; nastav then edits entry n, and
		// a null nastav leaves the defaults.
		nastav?.Invoke(cam.GetComponent<vlastnosti_leveliek_skript>().vlastnost_levelky[n]);
		cam.AddComponent<set_cursor>();
		cam.AddComponent<Awesome2DCamera>();
		cam.AddComponent<_game>();
		o("pozadie_camera/pozadie01"); o("pozadie_camera/pozadie02"); o("pozadie_camera/pozadie03");

		// The borders are BoxCollider2D objects at x = -40 (left), x = 200 (right) and y = 30
		// (top).
		o("objekty/border_left", typeof(BoxCollider2D)).transform.position = new Vector3(-40, 0, 0);
		o("objekty/border_right", typeof(BoxCollider2D)).transform.position = new Vector3(200, 0, 0);
		o("objekty/border_top", typeof(BoxCollider2D)).transform.position = new Vector3(0, 30, 0);
		o("kukatko");
		o("pankovia", typeof(zoradovac_pankov));
		o("bordel");
		foreach (string b in new[] { "blood1", "blood2", "blood3" }) o("bordel/" + b, typeof(ParticleSystem));
		GameObject skore = o("zdroje/skore_obj");
		o("zdroje/skore_obj/skore_anim", typeof(TextMeshPro));
		// The child skore_anim is made before the template is deactivated, so it exists but stays
		// hidden with its parent.
		skore.SetActive(false);
		o("zdroje/prach_vzor", typeof(ParticleSystem)).SetActive(false);

		hud();
		rex();
	}

	static void hud()
	{
		o("Canvas", typeof(Canvas));
		o("Canvas_zakrytie", typeof(Canvas));
		o("Canvas_zakrytie/zakrytie", typeof(Image)).SetActive(false);
		scenes.gramec("Canvas/gramec", zvuky);
		foreach (string t in new[] { "textbox_left", "textbox_right" })
		{
			text("Canvas/textboxy/" + t);
			o("Canvas/textboxy/" + t + "/sipka", typeof(Image));
		}
		o("Canvas/options_menu/options_pozadie", typeof(Image));
		text("Canvas/failed/dovod_failed_txt");
		o("Canvas/failed/buttons");
		text("Canvas/scalovacka/eaten_txt");
		text("Canvas/scalovacka/level_txt");
		text("Canvas/score_txt");
		o("Canvas/blesk").SetActive(false);
		o("hlavicka/Canvas/logicko_btn").SetActive(false);
		foreach (string bar in new[] { "lifebar_rex", "firebar", "ammobar", "laserbar" })
			o("Canvas/scalovacka/" + bar + "/vrch", typeof(Image)).transform.parent.gameObject.AddComponent<bar3_skript>();
		o("Canvas/scalovacka/rocketbar", typeof(pocetbar_skript));
		// Makes five pairs, podklad01 to podklad05 and polozka01 to polozka05, under rocketbar.
		for (int i = 1; i <= 5; i++) { o("Canvas/scalovacka/rocketbar/podklad0" + i); o("Canvas/scalovacka/rocketbar/polozka0" + i); }
		for (int i = 1; i <= 3; i++) o("Canvas/scalovacka/hviezdicky/hviezda0" + i + "/particles", typeof(ParticleSystem));
		GameObject well = o("Canvas/well_done", typeof(well_done_skript));
		text("Canvas/well_done/score_txt");
		o("Canvas/well_done/buttons");
		for (int i = 1; i <= 3; i++) o("Canvas/well_done/hviezdy/hviezda0" + i);
		// well_done is deactivated only after its score text, buttons and three stars are made
		// under it.
		well.SetActive(false);

		o("Canvas/ovladanie", typeof(_ovladanie));
		int vrstva = LayerMask.NameToLayer("ovladanie");
		foreach (string b in new[] { "btn01", "btn02" })
		{
			GameObject btn = o("Canvas/ovladanie/" + b, typeof(BoxCollider2D));
			// Both joystick buttons go on the "ovladanie" layer, and their colliders are 3 by 3.
			btn.layer = vrstva;
			btn.GetComponent<BoxCollider2D>().size = new Vector2(3, 3);
			// btn01 sits at (-6, -3) and btn02 at (6, -3); the btn2 helper in zbrane touches the
			// point (6, -3).
			btn.transform.position = new Vector3(b == "btn01" ? -6 : 6, -3, 0);
			// k picks the circle names, so btn01 gets kruh01/stred01 and btn02 gets
			// kruh02/stred02.
			string k = b == "btn01" ? "01" : "02";
			o("Canvas/ovladanie/" + b + "/kruh" + k, typeof(Image));
			o("Canvas/ovladanie/" + b + "/kruh" + k + "/stred" + k, typeof(Image));
		}
		// Only btn02 gets the extra stred02_nevid image.
		o("Canvas/ovladanie/btn02/kruh02/stred02_nevid", typeof(Image));
	}

	/// <summary>The rex "trex" with the parts dino_controller and its helpers look up.</summary>
	static void rex()
	{
		GameObject t = o("trex", typeof(Rigidbody2D), typeof(CapsuleCollider2D), typeof(dotyk_skript), typeof(dotyk_platforma));
		// The body's touch script counts only objects tagged "poda"; the feet detector below uses
		// the same tag.
		t.GetComponent<dotyk_skript>().tagy = new[] { "poda" };
		t.GetComponent<CapsuleCollider2D>().size = new Vector2(2, 3);
		scenes.gramec("trex/gramec", zvuky);
		GameObject anim = o("trex/trex_anim", typeof(Animator), typeof(Anima2D.IkGroup));
		foreach (string z in new[] { "minigun", "lasergun", "rocketgun" }) o("trex/trex_anim/hips/" + z + "/opasok");
		o("trex/trex_anim/hips/iskra_odpadni", typeof(ParticleSystem));
		string hlava = "trex/trex_anim/hips/spine/neck/head";
		o(hlava, typeof(Animator), typeof(krv_huba_skript));
		o(hlava + "/jaw/jaw2");
		GameObject huba = o(hlava + "/huba", typeof(CircleCollider2D), typeof(dotyk_huba));
		huba.GetComponent<CircleCollider2D>().isTrigger = true;
		panko_builder.telo(hlava + "/panko_zradlo", 1, new[] { new[] { 1, 0, 0, 0, 0, 0 } }, typeof(Animator), typeof(nastav_panka_skript)); // the person in the jaw
		o(hlava + "/hjaw/oko").SetActive(false);
		foreach (string z in new[] { "sud_plechovy", "ammobox_minigun", "maso_na_zozratie" }) // what the jaw can hold
			o(hlava + "/predmet_zradlo/" + z, typeof(UnityEngine.Rendering.SortingGroup), typeof(SpriteRenderer));
		o(hlava + "/predmet_zradlo/ammobox_minigun/particles");
		o(hlava + "/predmet_zradlo/auto01", typeof(UnityEngine.Rendering.SortingGroup), typeof(auto_skript)).GetComponent<auto_skript>().enabled = false;
		o(hlava + "/predmet_zradlo/auto01/karoseria/farba01", typeof(SpriteRenderer));
		GameObject vrak = o(hlava + "/predmet_zradlo/auto01/karoseria/vrak", typeof(BoxCollider2D), typeof(Rigidbody2D));
		// The chained assignment first disables the wreck's collider, then sets the Rigidbody2D's
		// simulated to the same false.
		vrak.GetComponent<Rigidbody2D>().simulated = vrak.GetComponent<Collider2D>().enabled = false;
		o(hlava + "/predmet_zradlo/raketa0", typeof(UnityEngine.Rendering.SortingGroup), typeof(raketa_skript)).GetComponent<raketa_skript>().enabled = false;
		o("zdroje/vybuch_moj_maly").SetActive(false);
		foreach (string k in new[] { "hjaw", "jaw2" }) o("trex/trex_coll/" + k, typeof(BoxCollider2D));
		o(hlava + "/mieritko");
		o(hlava + "/maska_zradlo", typeof(SpriteRenderer));
		foreach (string p in new[] { "iskra", "iskra_silna", "smoke_v_hube" }) o(hlava + "/" + p, typeof(ParticleSystem));
		o("zdroje/crepiny_auto_maly_pocet").SetActive(false); // debris the bite leaves
		o("trex/trex_anim/bod_o");
		// IkCCD2D goes on head_ik, the parent of jaw1_ik, and not on jaw1_ik itself.
		o("trex/trex_anim/head_ik/jaw1_ik").transform.parent.gameObject.AddComponent<Anima2D.IkCCD2D>();
		o("trex/trex_anim/controls/control_hips");
		o("trex/trex_anim/iks/r_foot_ik/r_toes_ik/detektor_pata", typeof(CircleCollider2D), typeof(dotyk_pata)).GetComponent<CircleCollider2D>().isTrigger = true;
		GameObject pad = o("trex/detektor_pad", typeof(BoxCollider2D), typeof(dotyk_skript));
		pad.GetComponent<dotyk_skript>().tagy = new[] { "poda" };
		// The capsule is 3 high, so y = -1.5 puts the detector at its bottom edge.
		pad.transform.localPosition = new Vector3(0, -1.5f, 0); // at the feet
		o("trex/detektor_walker", typeof(BoxCollider2D), typeof(dotyk_walker));
		GameObject ragdoll = o("trex/trex_ragdoll", typeof(trex_ragdoll_skript));
		foreach (string k in new[] { "hips", "r_foot" }) // bones that hand their place to the rig's bones
		{
			GameObject kost = o("trex/trex_ragdoll/" + k + "_ragdoll", typeof(Rigidbody2D), typeof(HingeJoint2D), typeof(odovzdaj_transform));
			// The hips bone targets trex_anim/hips, and the r_foot bone targets
			// trex_anim/iks/r_foot_ik.
			kost.GetComponent<odovzdaj_transform>().target = o(k == "hips" ? "trex/trex_anim/hips" : "trex/trex_anim/iks/r_foot_ik").transform;
		}
		// The ragdoll is hidden only after both bones and their targets are set.
		ragdoll.SetActive(false);
		anim.AddComponent<animacne_eventy_rex>();
		// dino_controller is added last, after every part it looks up has been made.
		t.AddComponent<dino_controller>();
		anim.transform.parent = t.transform;
	}
}
