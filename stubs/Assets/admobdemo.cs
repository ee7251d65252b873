// Stand-in for the ad service (AdMob): it shows nothing. It only counts what was asked for.
using UnityEngine;

public class admobdemo : MonoBehaviour
{
	/// <summary>How many ads the game asked for.</summary>
	public static int requests;

	public static void ukaz_reklamu()
	{
		requests++;
		Debug.Log("admobdemo: ad asked for, none shown");
	}
}
