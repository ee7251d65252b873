using System.Linq;
using UnityEngine;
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
}
