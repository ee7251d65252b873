// The start: what the Unity player does for Rio Rex's first scene. It loads "_menu", runs the loop,
// presses Play and then Space as a player would, and prints what the game logs and shows.
using System;
using System.Linq;
using TMPro;
using UnityEngine;

public static class Program
{
	static void show(string what)
	{
		Console.WriteLine("--- " + what);
		foreach (TextMeshProUGUI t in UnityEngine.Object.FindObjectsOfType<TextMeshProUGUI>())
			Console.WriteLine("text " + t.name + ": " + t.text.Replace("\n", " | "));
	}

	public static int Main()
	{
		Host.echo = true;
		Host.page_url = Environment.GetEnvironmentVariable("RIOREX_PAGE_URL");
		scenes.register();
		Host.load("_menu");
		Host.seconds(3f);
		show("menu after 3 s");
		Console.WriteLine("play button at x " + GameObject.Find("play_btn").GetComponent<RectTransform>().anchoredPosition.x);

		Host.click(GameObject.Find("play_btn"));
		Host.seconds(1.5f);
		show("level select");
		Console.WriteLine("levels open: " + string.Join(" ", UnityEngine.Object.FindObjectsOfType<zmen_kurzor>().Where(z => z.aktivovane).Select(z => z.name)));

		Host.tap(KeyCode.Space);
		Host.until(() => _menu.scena_po_medziscene != null && UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "_menu", 5f);
		Host.until(() => Host.log.Any(l => l.StartsWith("error:")), 5f);
		Console.WriteLine("scene now: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + ", next: " + _menu.scena_po_medziscene);
		foreach (Exception e in Host.exceptions) Console.WriteLine("exception: " + e.Message);
		return Host.exceptions.Count == 0 ? 0 : 1;
	}
}
