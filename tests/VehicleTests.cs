using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class VehicleTests
{
	public VehicleTests() { hra.nova(); }

	/// <summary>Level n with the bullet pool and the vehicles from pridaj; the rex stands at x 0
	/// (gravityScale 0: no ground here).</summary>
	static _game level(int n, System.Action pridaj, System.Action<vlastnosti_levelky> nastav = null)
	{
		_game g = uroven.postav(n, nastav, () => { panko_builder.strely(); pridaj(); });
		GameObject.Find("trex").GetComponent<Rigidbody2D>().gravityScale = 0f;
		return g;
	}

	static GameObject najdi(string path) => GameObject.Find(path);
	static void ok() { foreach (var e in Host.exceptions) System.Console.WriteLine(e); Assert.Empty(Host.exceptions); }

	[Fact]
	public void car_burns_and_breaks_up()
	{
		level(4, () =>
		{
			auto_builder.auto("auto01", new Vector3(10, 0, 0));
			panko_builder.panko("auto_auto01/pasazieri/panko_1", new Vector3(10, 0, 0), 0).SetActive(false);
		});
		auto_skript aus = najdi("auto01").GetComponent<auto_skript>();
		Transform karo = aus.transform.Find("karoseria");
		Host.frames(2);
		aus.zivot -= 60; // a hit of the rex's weapon
		Host.frames(3);
		Assert.True(karo.Find("flames").GetComponent<ParticleSystem>().isPlaying);
		GameObject bar = najdi("bordel/lifebar");
		Assert.Equal(1f, bar.GetComponent<SpriteRenderer>().color.a);
		Assert.Equal(0.8f, bar.transform.Find("bar_zaklad").GetComponent<SpriteRenderer>().size.x, 3);
		Host.seconds(2.5f);
		Assert.Equal(0f, bar.GetComponent<SpriteRenderer>().color.a, 3);

		aus.zivot = 0;
		Host.frames(2);
		GameObject panko = najdi("pankovia/panko_1");
		Assert.True(panko.activeSelf);
		Assert.True(panko.GetComponent<Rigidbody2D>().velocity.y > 0);
		Assert.Equal("SCORE: 200", najdi("Canvas/score_txt").GetComponent<TMPro.TextMeshProUGUI>().text);
		GameObject vrak = najdi("bordel/vrak");
		Assert.True(vrak.GetComponent<Rigidbody2D>().velocity.y > 0);
		Assert.NotNull(najdi("bordel/vybuch_moj"));
		Assert.Null(najdi("auto_auto01/auto01"));
		Assert.Null(najdi("bordel/lifebar"));
		ok();
	}

	[Fact]
	public void police_car_brakes_by_the_rex_and_lets_policemen_out()
	{
		level(4, () =>
		{
			auto_builder.auto("policecar", new Vector3(12, 0, 0), 1, typeof(policecar_skript));
			for (int i = 1; i <= 2; i++)
			{
				GameObject p = panko_builder.panko("auto_policecar/pasazieri/panko_" + i, new Vector3(12, 0, 0), 0);
				p.GetComponent<nastav_panka_skript>().zmrznuty = true;
				p.transform.localScale = new Vector3(-1, 1, 1); // facing the rex
			}
		});
		Transform root = najdi("policecar").transform, karo = root.Find("karoseria");
		Rigidbody2D kolo = root.Find("koleso_predne").GetComponent<Rigidbody2D>();
		Host.frames(3);
		Assert.True(karo.Find("gramec_predmet/police01").GetComponent<AudioSource>().isPlaying);
		Assert.True(kolo.angularVelocity > 0); // the engine turns the wheels
		// the turning wheels would drive the body on the ground (no collision response here)
		karo.GetComponent<Rigidbody2D>().velocity = new Vector2(-6, 0);
		Assert.True(Host.until(() => karo.Find("gramec_predmet/skid01").GetComponent<AudioSource>().isPlaying, 3));
		Assert.True(karo.position.x < 7.2f);
		Assert.True(Host.until(() => kolo.constraints == RigidbodyConstraints2D.FreezeRotation, 2));
		Assert.True(najdi("auto_policecar/pasazieri/panko_1").GetComponent<Rigidbody2D>().simulated == false);
		karo.GetComponent<Rigidbody2D>().velocity = Vector2.zero; // locked wheels on the ground stop it
		Host.seconds(0.6f);
		GameObject p = najdi("pankovia/panko_1");
		Assert.True(p.GetComponent<panko_controller>().enabled && p.GetComponent<Rigidbody2D>().simulated);
		Assert.Equal(1, p.GetComponent<nastav_panka_skript>().typ_zbran);
		Assert.Same(karo.gameObject, p.GetComponent<panko_controller>().policecar_karo);
		Assert.False(root.GetComponent<auto_skript>().kamion);
		Assert.True(Host.until(() => p.GetComponent<panko_controller>().policecar_karo == null, 2));
		Assert.True(Mathf.Abs(p.transform.position.x - karo.position.x) > 2.5f);
		ok();
	}

	[Fact]
	public void helicopter_lands_by_the_rex_and_lets_people_out()
	{
		level(4, () =>
		{
			auto_builder.auto("heli", new Vector3(20, 15, 0), 1, typeof(heli_skript));
			panko_builder.panko("auto_heli/pasazieri/panko_1", new Vector3(20, 15, 0), 1).SetActive(false);
		});
		Transform karo = najdi("heli/karoseria").transform;
		Rigidbody2D rb = karo.GetComponent<Rigidbody2D>();
		rb.gravityScale = 1f; rb.mass = 50f;
		karo.rotation = Quaternion.Euler(0, 0, 20);
		Host.seconds(1f);
		Assert.Equal(15f, karo.position.y, 3);
		najdi("trex").transform.position = new Vector3(8, 0, 0); // the rex walks up
		float najrychlejsie = 0;
		Assert.True(Host.until(() => { najrychlejsie = Mathf.Min(najrychlejsie, rb.velocity.y); return karo.position.y < 1; }, 15));
		Assert.InRange(najrychlejsie, -2.5f, -1.5f);
		Assert.InRange(Mathf.DeltaAngle(0, karo.eulerAngles.z), -3f, 3f);
		rb.velocity = Vector2.zero; rb.gravityScale = 0f; // the ground holds it (no collision response here)
		Host.seconds(0.4f);
		Assert.False(najdi("auto_heli/pasazieri").transform.Find("panko_1").gameObject.activeSelf);
		Host.seconds(0.2f);
		GameObject p = najdi("pankovia/panko_1");
		Assert.True(p.activeSelf);
		Assert.InRange(p.transform.position.y, 0f, 1f);
		ok();
	}

	/// <summary>Shots fired so far: each leaves its muzzle flash in bordel.</summary>
	static int vystrely() => najdi("bordel").transform.Cast<Transform>().Count(t => t.name == "vybuch_moj_velmi_maly2_kopia_zdroje");

	[Fact]
	public void tank_drives_at_the_rex_and_fires_at_each_crossing()
	{
		level(4, () => auto_builder.vyzbroj(auto_builder.auto("tank01", new Vector3(12, 0, 0), 1, typeof(tank_skript))));
		Transform karo = najdi("tank01/karoseria").transform, rex = najdi("trex").transform;
		Transform delo = karo.Find("farba01/tank_hlava/delo01");
		dino_controller dc = rex.GetComponent<dino_controller>();
		Host.seconds(0.5f);
		Assert.Equal(12f, karo.position.x, 3); // asleep
		rex.position = new Vector3(5, 0, 0); // the rex walks up: 7 units, it wakes and the rex crossed 10
		Host.seconds(0.7f);
		Assert.InRange(Mathf.DeltaAngle(0, delo.localEulerAngles.z), 3f, 10f); // the barrel sweeps up
		Assert.Equal(12f, karo.position.x, 3);
		Assert.Equal(0.4f, karo.Find("snd").GetComponent<AudioSource>().pitch, 3);
		Host.seconds(2.5f);
		Assert.Equal(3, vystrely());
		Assert.Equal(3, Object.FindObjectsOfType<raketa_skript>().Length);
		Assert.True(Host.until(() => karo.position.x < rex.position.x, 5)); // drives at the rex, through it
		Host.frames(2);
		Assert.Equal(80f, dc.zivot);
		Assert.True(rex.Find("gramec/au_rex02").GetComponent<AudioSource>().isPlaying);
		Assert.True(Host.until(() => karo.Find("farba01").localScale.x < 0, 10)); // turned 20 past the rex
		Assert.True(karo.position.x < rex.position.x - 20);
		Assert.True(Host.until(() => vystrely() > 3, 15)); // back, stopped at the crossing and fired
		Assert.InRange(rex.position.x - karo.position.x, 8f, 10f);
		ok();
	}

	[Fact]
	public void megatank_boss_fires_salvos_lobs_bombs_and_ends_the_level()
	{
		level(5, () =>
		{
			GameObject m = auto_builder.auto("megatank", new Vector3(12, 0, 0), 1, typeof(megatank_skript));
			auto_builder.vyzbroj(m);
			m.transform.Find("karoseria").GetComponent<Rigidbody2D>().mass = 40f;
			GameObject bar = uroven.o("Canvas/scalovacka/bossbar", typeof(bar3_skript), typeof(boss_bar_skript));
			uroven.o("Canvas/scalovacka/bossbar/vrch", typeof(Image)).GetComponent<RectTransform>().sizeDelta = new Vector2(200, 20);
			bar.GetComponent<boss_bar_skript>().auto_skript = m.GetComponent<auto_skript>();
		}, v => { v.level_eaten = false; v.level_destroyed = true; v.boss_level = true; });
		Transform karo = najdi("megatank/karoseria").transform, rex = najdi("trex").transform;
		auto_skript aus = karo.parent.GetComponent<auto_skript>();
		dino_controller dc = rex.GetComponent<dino_controller>();
		Host.seconds(1.3f);
		Assert.Equal(-42.8f, hra.pos("Canvas/scalovacka/bossbar").y, 2); // the boss bar slid in
		rex.position = new Vector3(5, 0, 0); // the rex walks up past 10 units
		Host.frames(2);
		Assert.True(karo.Find("farba01/zabrana").gameObject.activeSelf);
		Host.seconds(5.2f);
		Assert.Equal(4, vystrely());
		Assert.True(Host.until(() => dc.zivot < 100, 5)); // it drives through the rex
		Assert.Equal(80f, dc.zivot);
		Assert.True(Host.until(() => vystrely() == 8, 20)); // back, the second stop: another salvo
		Assert.True(Host.until(() => najdi("bordel/bomba(Clone)") != null, 30)); // the third stop lobs bombs
		Host.seconds(3.5f);
		Transform[] bomby = najdi("bordel").transform.Cast<Transform>().Where(t => t.name == "bomba(Clone)").ToArray();
		Assert.Equal(3, bomby.Length);
		Assert.True(bomby.All(b => b.Find("zavazie").GetComponent<Rigidbody2D>().velocity.y >= 8));
		Assert.Equal(8, vystrely() - 3);

		aus.zivot = 40; // hits of the rex's weapons
		Host.frames(2);
		Assert.Equal(80f, najdi("Canvas/scalovacka/bossbar/vrch").GetComponent<RectTransform>().sizeDelta.x, 2);
		aus.zivot = 0;
		Assert.True(Host.until(() => najdi("Canvas/well_done") != null, 2));
		Assert.Equal(1, _game.pocet_destroyed);
		Assert.Equal(0f, najdi("Canvas/scalovacka/bossbar/vrch").GetComponent<RectTransform>().sizeDelta.x, 2);
		ok();
	}
}
