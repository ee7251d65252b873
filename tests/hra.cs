// Test helpers: a fresh player for each test, with its own PlayerPrefs file.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// nova resets statics and an environment variable shared by all tests, so the assembly runs its
/// tests one at a time.
/// </summary>
public static class hra
{
	/// <summary>Forgets everything and points PlayerPrefs at a new file; game statics are the game's.</summary>
	public static void nova()
	{
		Host.reset();
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "riorex_test_" + Guid.NewGuid().ToString("N") + ".txt"));
		// The fixed seed makes Unity's random sequence repeat from test to test.
		UnityEngine.Random.InitState(7);
		_moje.seedko = 0;
		_menu.ukaz_hned_levelky = false;
		_menu.levelka = 1;
		_menu.scena_po_medziscene = null;
		admobdemo.requests = 0;
		site_lock_skript.hra_ukradnuta = -1;
	}

	public static Vector2 pos(string path) => GameObject.Find(path).GetComponent<RectTransform>().anchoredPosition;
}
