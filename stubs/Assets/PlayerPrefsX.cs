// Stand-in for the PlayerPrefsX helper script: int arrays kept in PlayerPrefs as one string.
using System;
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
	public static bool SetIntArray(string key, int[] values)
	{
		PlayerPrefs.SetString(key, string.Join(",", values));
		return true;
	}
	/// <summary>The array saved under the key; empty if there is none.</summary>
	public static int[] GetIntArray(string key)
	{
		string s = PlayerPrefs.GetString(key, "");
		return s == "" ? new int[0] : s.Split(',').Select(int.Parse).ToArray();
	}
}
