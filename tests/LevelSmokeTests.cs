using UnityEngine;
using Xunit;

public class LevelSmokeTests
{
	public LevelSmokeTests() { hra.nova(); }

	[Fact]
	public void level_starts_and_runs()
	{
		uroven.postav(3);
		Host.seconds(3f);
		foreach (var e in Host.exceptions) System.Console.WriteLine(e);
		Assert.Empty(Host.exceptions);
	}
}
