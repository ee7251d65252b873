// Jobs J19–J24: the rex's weapons and the bullets, run on the level built in code (zbrane_builder.cs).
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponTests
{
	public WeaponTests() { hra.nova(); }

	static vytvor_strely_skript pool() => GameObject.Find("strely").GetComponent<vytvor_strely_skript>();
	static GameObject[] letiace() => pool().strely_list.Where(s => s.activeSelf).ToArray();
	/// <summary>The barrel's angle toward a point, turned half round when the rex faces left.</summary>
	static float uhol(Transform ciel, Transform hlaven, dino_controller dc)
	{
		Vector3 k = ciel.position - hlaven.position;
		return Mathf.Repeat(Mathf.Atan2(k.y, k.x) * Mathf.Rad2Deg + (dc.facing_right ? 0 : 180), 360);
	}
	static void bez_chyb() { foreach (var e in Host.exceptions) System.Console.WriteLine(e); Assert.Empty(Host.exceptions); }

	[Fact]
	public void minigun_spins_up_fires_from_three_muzzles_and_aims()
	{
		dino_controller dc = zbrane.postav(2, "minigun 100");
		zbrane.huba("huba_zatvorena"); // the head controller's first state
		Host.frames(2);
		Transform hlaven = GameObject.Find("trex/trex_anim/hips/minigun/hlaven").transform;
		GameObject muzzle = hlaven.Find("muzzle").gameObject;
		Assert.Equal("minigun", dc.zbran_rex);
		Assert.True(hlaven.parent.gameObject.activeSelf);
		Assert.Equal(uhol(GameObject.Find("kukatko").transform, hlaven, dc), hlaven.rotation.eulerAngles.z, 1);

		zbrane.btn2(TouchPhase.Began);
		Host.seconds(0.5f);
		Assert.Equal(100, dc.pocet_striel_minigun); // still spinning up
		Assert.True(zbrane.zvuk("minigun_start").isPlaying);
		Assert.False(muzzle.GetComponent<SpriteRenderer>().enabled);
		Host.seconds(0.8f);
		Assert.True(zbrane.zvuk("minigun_loop").isPlaying);
		Assert.True(dc.pocet_striel_minigun < 95);
		Vector3 s1 = muzzle.transform.localScale; Host.seconds(0.3f);
		Assert.True(muzzle.GetComponent<SpriteRenderer>().enabled);
		Assert.NotEqual(s1, muzzle.transform.localScale); // the flash flickers
		var ustia = letiace().Select(s => s.GetComponent<strela_skript>().hlaven.name).Distinct().OrderBy(n => n);
		Assert.Equal(new[] { "ustie1", "ustie2", "ustie3" }, ustia);
		Assert.Equal(dc.pocet_striel_minigun, GameObject.Find("Canvas/scalovacka/ammobar").GetComponent<bar3_skript>().hodnota, 1);

		zbrane.btn2(TouchPhase.Ended);
		Host.frames(2);
		int zostalo = dc.pocet_striel_minigun;
		Assert.False(zbrane.zvuk("minigun_loop").isPlaying);
		Assert.False(muzzle.GetComponent<SpriteRenderer>().enabled);
		Host.seconds(0.5f);
		Assert.Equal(zostalo, dc.pocet_striel_minigun);
		dc.zivot = 0; // dead: the barrel turns to the eye
		Host.seconds(0.5f);
		Assert.Equal(uhol(dc.oko.transform, hlaven, dc), hlaven.rotation.eulerAngles.z, 1);
		bez_chyb();
	}
}
