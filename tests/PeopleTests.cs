// People; where the absent Animator controller or an animation event would act, the test does.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

public class PeopleTests
{
	public PeopleTests() { hra.nova(); _moje.seedko = 0; }

	static GameObject rex;
	static GameObject f(string path) => GameObject.Find(path);
	static panko_controller pc(string n) => f(n).GetComponent<panko_controller>();
	static nastav_panka_skript np(string n) => f(n).GetComponent<nastav_panka_skript>();
	static bool on(string n, string path) => f(n).transform.Find(path).gameObject.activeInHierarchy;
	static float vx(string n) => f(n).GetComponent<Rigidbody2D>().velocity.x;
	/// <summary>
	/// True when every gap between consecutive times is at least k; an empty or one-entry list
	/// passes.
	/// </summary>
	static bool odstup(List<(float t, int n)> l, float k) => l.Zip(l.Skip(1), (a, b) => b.t - a.t).All(dt => dt >= k);

	/// <summary>Level n with the bullet pool, ground under the rex and the people from pridaj.</summary>
	static void level(Action pridaj, int n = 3)
	{
		uroven.postav(n, null, () =>
		{
			panko_builder.strely();
			GameObject zem = Host.make("objekty/zem", typeof(BoxCollider2D));
			zem.tag = "poda";
			zem.GetComponent<BoxCollider2D>().size = new Vector2(400, 1);
			// The box spans x -200 to 200 and y -2.1 to -1.1.
			zem.transform.position = new Vector3(0, -1.6f, 0);
			pridaj();
		});
		rex = f("trex");
		rex.GetComponent<Rigidbody2D>().gravityScale = 0f; // the ground does not hold it here
	}

	static GameObject panko(string n, float x, int zbran = 0, float y = 0) => panko_builder.panko(n, new Vector3(x, y, 0), zbran);

	static void policajt(string n, float x, int zbran)
	{
		GameObject p = panko(n, x, zbran);
		p.transform.localScale = new Vector3(x > 0 ? -1 : 1, 1, 1); // facing the rex
		p.GetComponent<nastav_panka_skript>().vzd_aktivny = 20f;
	}

	static void zona<T>(string n, float x, Action<T> nastav = null) where T : Component
	{
		GameObject z = Host.make(n, typeof(BoxCollider2D), typeof(T));
		z.transform.position = new Vector3(x, 0, 0);
		z.GetComponent<BoxCollider2D>().isTrigger = true;
		// The trigger covers x ± 0.5 and y -2 to 2 around the zone's position.
		z.GetComponent<BoxCollider2D>().size = new Vector2(1, 4);
		nastav?.Invoke(z.GetComponent<T>());
	}

	[Fact]
	public void person_takes_its_look_layers_and_life_bar()
	{
		// level 10 starts the look tables at 4 and 12: rows 5 and 13 come next
		int[] c = { 6, 0, 9, 12, 13, 6 }, p = { 4, 11, 16, 26, 26, 1 };
		level(() =>
		{
			panko_builder.panko("panko_c", new Vector3(5, 0, 0), 0, 1, c, p).GetComponent<nastav_panka_skript>().automatika = "clovek";
			panko_builder.panko("panko_p", new Vector3(-5, 0, 0), 3, 1, c, p).GetComponent<nastav_panka_skript>().automatika = "policajt";
			// At y 35, which the eaten count below leaves out.
			panko("panko_z", 0, 0, 35);
		}, 10);
		Host.seconds(0.5f);
		Assert.EndsWith(">2", f("Canvas/scalovacka/eaten_txt").GetComponent<TextMeshProUGUI>().text); // above border_top is no food

		string b = "bones/hip_bone/", h = b + "torso_bone/head_bone/head_pref/", w = b + "torso_bone/zbran/zbran0";
		Assert.True(np("panko_c").zena && on("panko_c", b + "hip_pref/g_hip13") && on("panko_c", h + "vlasy09") && on("panko_c", b + "torso_bone/arm_bone"));
		Assert.False(on("panko_c", w + "1/w_arm_bone") || on("panko_p", w + "1") || on("panko_p", b + "torso_bone/arm_bone"));
		Assert.True(on("panko_p", h + "c_head11") && on("panko_p", w + "3/w_arm_bone"));

		// sorting: numbered in start order after the rex's panko_zradlo (-50), 200 orders each
		SpriteRenderer r(string n, string path) => f(n).transform.Find(path).GetComponent<SpriteRenderer>();
		SpriteRenderer hip = r("panko_c", b + "hip_pref/hip06"), bar = r("panko_c", "lifebar");
		// The second person is 200 orders up (-9800 + 200 = -9600), and the hair sits 12 into its
		// person's band (-9800 + 12 = -9788).
		Assert.Equal(("panko_vpredu", -9800, -9600, -9788), (hip.sortingLayerName, hip.sortingOrder, r("panko_p", b + "hip_pref/hip04").sortingOrder, r("panko_c", h + "vlasy09").sortingOrder));
		// The life bar takes its person's base order on the canvas layer.
		Assert.Equal(("canvas", -9800), (bar.sortingLayerName, bar.sortingOrder));

		pc("panko_c").zivot = 80f; // the life bar follows the person and shows its life
		Host.frames(2);
		// Within 3 decimals of a point 1.2 above the person.
		Assert.Equal(0, Vector2.Distance(bar.transform.position, f("panko_c").transform.position + new Vector3(0, 1.2f)), 3);
		Assert.True(bar.color.a > 0.9f && Math.Abs(bar.transform.Find("bar_maska").localScale.x - 0.8f) < 0.001f);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void civilians_wake_flee_hide_and_escape()
	{
		UnityEngine.Random.InitState(1); // draws under which no one stumbles back as it turns (podkni_sa, 1 in 4)
		level(() =>
		{
			f("objekty/border_left").transform.position = new Vector3(-9, 0, 0); // this level's edge is near
			foreach (var (n, x) in new[] { ("panko_1", -3.5f), ("panko_2", 7.5f), ("panko_3", 7.9f) }) // panko_1 back to the rex
				panko(n, x).transform.localScale = new Vector3(-1, 1, 1);
			zona<menic_animacie>("skryvacka", 11f);
		});
		Host.seconds(0.5f);
		Assert.False(pc("panko_1").aktivny || pc("panko_2").aktivny); // 3.5 behind > 2, 7.5 in front > 7
		// With the rex at x 1, panko_2 is 6.5 in front (under 7) and panko_1 is 4.5 behind (still
		// over 2).
		rex.transform.position = new Vector3(1, 0, 0);
		Host.seconds(0.2f);
		Assert.True(pc("panko_2").aktivny && !pc("panko_1").aktivny && f("panko_2").transform.localScale.x > 0); // turned to run away
		Host.seconds(2f);
		// the first in the hiding zone hides and stands; the other runs on
		Assert.True(f("panko_3").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("panko_pstros") && vx("panko_3") == 0f);
		Assert.True(on("panko_3", "lifebar/sipka_lifebar") && f("panko_2").transform.position.x > 11f);

		// panko_1 is now 1.5 behind, under 2.
		rex.transform.position = new Vector3(-2, 0, 0);
		Host.seconds(0.5f);
		Assert.True(pc("panko_1").aktivny && -vx("panko_1") > 3f && -vx("panko_1") <= 6f); // runs away up to its top speed
		Assert.True(Host.until(() => _game.failed_vybehlo, 5f));
		Assert.Equal("food escaped", f("Canvas/failed/dovod_failed_txt").GetComponent<TextMeshProUGUI>().text);
		Assert.Empty(Host.exceptions);
	}

	/// <summary>New bullets and rockets for t seconds by shooter: (time, count) per frame.</summary>
	static Dictionary<string, List<(float t, int n)>> strelba(float t)
	{
		var d = new Dictionary<string, List<(float, int)>>();
		Host.frames(1); // the pool is made on the first frame
		strela_skript[] strely = f("strely").GetComponentsInChildren<strela_skript>(true);
		// Bullets already flying before the window are not counted as new.
		var leti = new HashSet<strela_skript>(strely.Where(s => s.gameObject.activeSelf && s.v_pohybe));
		var videne = new HashSet<raketa_skript>(UnityEngine.Object.FindObjectsOfType<raketa_skript>());
		for (float k = 0; k < t; k += Host.frame_time)
		{
			Host.frames(1);
			var nove = new List<GameObject>();
			foreach (strela_skript s in strely)
				if (!s.gameObject.activeSelf || !s.v_pohybe) leti.Remove(s);
				else if (leti.Add(s)) nove.Add(s.hlaven);
			foreach (raketa_skript r in UnityEngine.Object.FindObjectsOfType<raketa_skript>())
				if (videne.Add(r) && r.hlaven != null) nove.Add(r.hlaven);
			// Shots are grouped by the shooter's top object name.
			foreach (var g in nove.GroupBy(h => h.transform.root.name))
				(d.TryGetValue(g.Key, out var l) ? l : d[g.Key] = new List<(float, int)>()).Add((Time.time, g.Count()));
		}
		return d;
	}

	[Fact]
	public void police_keep_their_bands_aim_and_fire()
	{
		// Weapons 1 + i / 2 in integer division give 1, 1, 2 at x 6, 7, 8.
		level(() => { for (int i = 0; i < 3; i++) policajt("panko_" + i, 6 + i, 1 + i / 2); });
		Host.seconds(9f); // they run at the rex till given bands by rank (now and then), then spread
		Transform m = f("trex/trex_anim/hips/spine/neck/head/mieritko").transform;
		var pol = Enumerable.Range(0, 3).Select(i => pc("panko_" + i)).ToList();
		foreach (var strana in pol.GroupBy(c => c.transform.position.x > m.position.x))
			foreach (var (c, i) in strana.OrderBy(c => Math.Abs(c.transform.position.x - m.position.x)).Select((c, i) => (c, i)))
			{
				Assert.Equal(4f + 1.5f * i, c.vzd_min); // 4–5, 5.5–6.5 from the aim point by rank on its side
				Assert.InRange(Math.Abs(c.transform.position.x - m.position.x), c.vzd_min - 0.1f, c.vzd_max);
			}
		Transform zbran = f("panko_0/bones/hip_bone/torso_bone/zbran").transform;
		// The sign of lossyScale flips the barrel direction for a shooter facing left.
		Assert.True(Vector2.Angle(zbran.rotation * Vector3.right * Mathf.Sign(zbran.lossyScale.x), m.position - zbran.position) < 3f);
		var s = strelba(4f); // weapons 1 and 2: single shots, 0.4 s apart at least
		Assert.Equal(3, s.Count);
		Assert.All(s.Values, l => Assert.True(l.All(x => x.n == 1) && odstup(l, 0.39f)));
		m.localPosition = new Vector3(8, 0, 0); // aim point at x 8: all rank on one side
		pol.ForEach(c => f("pankovia").GetComponent<zoradovac_pankov>().nastav_vzdialenosti(c.gameObject));
		// 4 + 1.5 × rank for ranks 0, 1 and 2.
		Assert.Equal(new[] { 4f, 5.5f, 7f }, pol.Select(c => c.vzd_min));
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void fire_by_weapon_type_and_end_of_the_fight()
	{
		// Weapons 3 to 7 at x 4.5, 5, 5.5, 6 and 6.5.
		level(() => { for (int z = 3; z <= 7; z++) policajt("panko_" + z, 3 + z * 0.5f, z); });
		var s = strelba(5f);
		foreach (var (z, od, k) in new[] { (3, 4, 0.15f), (4, 8, 0.125f), (6, 15, 0.1f) })
		{
			var l = s["panko_" + z];
			var davky = new List<int> { 1 }; // bursts: shots k apart, never closer
			// 0.03 s slack covers frame timing.
			for (int i = 1; i < l.Count; i++) if (l[i].t - l[i - 1].t < k + 0.03f) davky[davky.Count - 1]++; else davky.Add(1);
			Assert.True(davky.Max() >= od && odstup(l, k - 0.03f));
		}
		Assert.True(s["panko_5"].All(x => x.n == 5)); // five pellets at once
		Assert.True(s["panko_7"].Count >= 1 && odstup(s["panko_7"], 2f)); // rockets 2 s apart at least

		_game.well_done_vybehlo = true; // after well done they hold fire
		Host.seconds(2.5f); // bursts already begun run out
		// Empty means no shooter got a single entry.
		Assert.Empty(strelba(1f));
		_game.well_done_vybehlo = false;
		rex.GetComponent<dino_controller>().zivot = -30f; // the rex is dead: they only wander
		Host.seconds(1f);
		// Wandering speed stays within ±1.01.
		Assert.All(Enumerable.Range(3, 5), z => Assert.InRange(vx("panko_" + z), -1.01f, 1.01f));
	}

	[Fact]
	public void knocked_down_gets_up_takes_its_gun_or_dies()
	{
		level(() => { policajt("panko_1", 5, 1); policajt("panko_2", -5, 1); });
		np("panko_2").neodpadnutelny = true;
		Host.seconds(0.5f);
		panko_controller c = pc("panko_1");
		Animator a = c.GetComponent<Animator>();
		bool padne(float zivot) { c.zivot = zivot; Host.frames(1); return c.ragdoll2 != null; } // only when life crosses 66, 33 or 0
		Assert.False(padne(70f));
		c.GetComponent<Rigidbody2D>().velocity = new Vector2(2, 0);
		// 70 to 60 crosses 66. The bones hide while the ragdoll lies.
		Assert.True(padne(60f) && !on("panko_1", "bones"));
		Assert.InRange(c.ragdoll2.transform.Find("hip_ragdoll").GetComponent<Rigidbody2D>().velocity.x, 1.2f, 1.6f); // 0.8 of its speed
		GameObject puska = f("bordel/puska_odhodena01");
		Host.seconds(1.1f);
		Assert.True(puska.GetComponent<predmet_vlastnosti>().moznost_zakusnut);

		Assert.True(Host.until(() => c.ragdoll2 == null, 6f)); // lies still 2.5 s, gets up
		Assert.True(on("panko_1", "bones") && np("panko_1").stratenec);
		a.Play("panko_idle"); // the controller ends the rise
		Assert.True(Host.until(() => a.triggers.Contains("goto_panko_zober_pusku"), 5f));
		// Compared after rounding to whole units.
		Assert.Equal(puska.transform.position.x, c.transform.position.x, 0);
		a.Play("panko_zober_pusku"); // the controller's state, then the animation's events
		c.SendMessage("zapni_dvihanie_pusky");
		Host.seconds(0.6f);
		c.SendMessage("zober_pusku");
		a.Play("panko_idle");
		Host.frames(2);
		Assert.True(puska == null && on("panko_1", "bones/hip_bone/torso_bone/zbran/zbran01/w_arm_bone/w_lowerarm_bone/w_hand_bone/puska"));
		// From 60, 40 stays above 33 and 30 crosses it.
		Assert.True(!padne(40f) && padne(30f));

		pc("panko_2").zivot = 10f; // an unbreakable one falls only when it dies
		Host.frames(1);
		Assert.Null(pc("panko_2").ragdoll2);
		pc("panko_2").zivot = 0f; // killed: score 100 and its arrow, stays down
		Host.seconds(4f);
		Assert.Equal("SCORE: 100", f("Canvas/score_txt").GetComponent<TextMeshProUGUI>().text);
		Assert.True(on("panko_2", "lifebar/sipka_lifebar") && pc("panko_2").ragdoll2 != null);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void zones_and_thrown_objects()
	{
		level(() => { zona<menic_zivota>("zona_zivota", -5, z => z.novy_zivot = 30f); zona<menic_hladiny>("zona_hladiny", -2); });
		panko("panko_1", -5);
		panko("panko_2", -2);
		panko("panko_3", 5);
		GameObject sud = Host.make("sud", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(hladina_podla_rychlosti));
		sud.transform.position = new Vector3(5, -5, 0);
		sud.GetComponent<Rigidbody2D>().gravityScale = 0f;
		sud.layer = LayerMask.NameToLayer("objekt");
		Host.frames(2);
		Assert.True(pc("panko_1").zivot == 30f && pc("panko_1").ragdoll2 != null); // life zone: 30, falls
		SpriteRenderer hip = f("panko_2").transform.Find("bones/hip_bone/hip_pref/hip01").GetComponent<SpriteRenderer>();
		Assert.Equal("panko_vzadu", hip.sortingLayerName); // behind the scenery till it leaves
		// At x -4 the person is clear of the zone at -2, which covers -2.5 to -1.5.
		f("panko_2").transform.position = new Vector3(-4, 0, 0);
		Host.frames(2);
		Assert.Equal("panko_vpredu", hip.sortingLayerName);
		sud.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 12); // thrown fast at panko_3
		// The wait is not asserted; the next line checks the fall.
		Host.until(() => pc("panko_3").ragdoll2 != null, 1f);
		Assert.Equal((90f, "objekt_dotyk", true), (pc("panko_3").zivot, LayerMask.LayerToName(sud.layer), np("panko_3").neodhod_pri_odpadnuti));
		Assert.Empty(Host.exceptions);
	}
}
