using System.Linq;
using UnityEngine;
using Xunit;

public class PeopleTests
{
	public PeopleTests() { hra.nova(); }

	static GameObject rex;

	/// <summary>Level 3 with the bullet pool, the rex standing at x 0 (gravityScale 0: no ground here) and the people from pridaj.</summary>
	static _game level(System.Action pridaj)
	{
		_game g = uroven.postav(3, null, () => { panko_builder.strely(); pridaj(); });
		rex = GameObject.Find("trex");
		rex.GetComponent<Rigidbody2D>().gravityScale = 0f;
		return g;
	}

	[Fact]
	public void person_starts()
	{
		level(() => panko_builder.panko("panko_1", new Vector3(5, 0, 0), 1));
		Host.seconds(1f);
		foreach (var e in Host.exceptions) System.Console.WriteLine(e);
		Assert.Empty(Host.exceptions);
	}
}
