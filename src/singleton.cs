/*
 * Provides one static helper that logs text with a "singleton: " prefix.
 */
using UnityEngine;

public class singleton : MonoBehaviour
{
	public static void log(string text)
	{
		print("singleton: " + text);
	}
}
