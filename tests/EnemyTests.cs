// Issue 9: enemies J34–J40, each run from its scripts on a level built in code (uroven + nepriatel).
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests
{
	public EnemyTests() { hra.nova(); }

	static GameObject rex => GameObject.Find("trex");
	static dino_controller dc => rex.GetComponent<dino_controller>();
	static void ok() { foreach (var e in Host.exceptions) System.Console.WriteLine(e); Assert.Empty(Host.exceptions); }

	[Fact]
	public void J40_spawner_copies_its_hidden_children_into_bordel()
	{
		uroven.postav(3, null, () =>
		{
			GameObject r = Host.make("objekty/rodidlo", typeof(rodidlo_skript));
			r.GetComponent<rodidlo_skript>().pauza_na_zaciatku = 2;
			r.GetComponent<rodidlo_skript>().frekvencia = 1;
			Host.make("objekty/rodidlo/rak").SetActive(false);
		});
		System.Console.WriteLine("rex y " + rex.transform.position);
		Host.seconds(2.5f);
		Assert.Empty(bordel("rak"));
		Host.seconds(1f);
		Assert.Single(bordel("rak"));
		Assert.True(bordel("rak")[0].activeSelf);
		Host.seconds(1f);
		Assert.Equal(2, bordel("rak").Length);
		System.Console.WriteLine("rex y " + rex.transform.position);
		ok();
	}

	/// <summary>Loads a level with the enemy built by navyse; the rex is held in the air (no ground here).</summary>
	static void level(System.Action navyse)
	{
		uroven.postav(3, null, () => { nepriatel.trex_coll(); nepriatel.zdroj("crepiny_auto"); nepriatel.zdroj("vybuch_moj_velmi_maly2"); navyse(); });
		rex.GetComponent<Rigidbody2D>().gravityScale = 0;
	}
	static Transform karo(string meno) => GameObject.Find("objekty/" + meno + "/karoseria").transform;

	[Fact]
	public void J34_bulldozer_hint_wakes_drives_turns_and_is_hurt_by_a_landing()
	{
		RectTransform panel = null;
		level(() =>
		{
			panel = nepriatel.infopanel("infopanel_jump");
			GameObject b = nepriatel.vozidlo("bulldozer", 12, 0, typeof(bulldozer_skript));
			nepriatel.detektor(b, typeof(bulldozer_detektor));
			foreach (string p in new[] { "pasy/pas1", "pasy/pas2" }) Host.make("objekty/bulldozer/" + p, typeof(SpriteRenderer), typeof(HingeJoint2D));
		});
		Transform k = karo("bulldozer");
		Host.seconds(1.5f);
		Assert.Equal(-45, panel.anchoredPosition.y, 1);
		Assert.Equal(12, k.position.x, 1); // asleep: the rex is 12 away
		rex.transform.position = new Vector3(5, 0, 0);
		Host.until(() => k.position.x < -10, 10); // wakes and drives left at the rex, through it
		Assert.Equal(80, dc.zivot, 1); // touched while walking: -20
		Host.until(() => k.GetComponent<Rigidbody2D>().velocity.x > 0, 5); // turns 20 past the rex
		Assert.Equal(-1, k.Find("farba01").localScale.x, 1);

		rex.GetComponentInChildren<Animator>().Play("dino_falling"); // the controller's state in the air
		GameObject.Find("objekty/bulldozer").GetComponent<auto_skript>().zivot = 10;
		Assert.True(Host.until(() => _game.pocet_destroyed == 1, 10)); // comes back under the falling rex
		Assert.Equal(80, dc.zivot, 1);
		Assert.Equal(500 + 700, Camera.main.GetComponent<_game>().score_level); // 500, then the wreck's 200 within 1 s adds up to +700
		Assert.NotEmpty(bordel("crepiny_auto"));
		Transform pasy = GameObject.Find("bordel").transform.Find("pasy");
		Assert.Equal(Color.black, pasy.Find("pas1").GetComponent<SpriteRenderer>().color);
		Assert.Single(bordel("vrak"));
		Host.seconds(5);
		Assert.Equal(160, panel.anchoredPosition.y, 1); // the hint went back up
		ok();
	}

	static GameObject[] bordel(string meno) => GameObject.Find("bordel").transform.Cast<Transform>().Where(t => t.name.StartsWith(meno)).Select(t => t.gameObject).ToArray();
}
