// J1–J6: the menu, level select, progress, sound settings, loading screen, logos.
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

public class MenuTests
{
	public MenuTests() { hra.nova(); scenes.register(); }

	[Fact]
	public void J1_menu_loads_progress_shows_totals_and_slides_buttons_in()
	{
		_menu.levelka = 1;
		_menu.pole_score = new int[32]; _menu.pole_hviezdy = new int[32];
		_menu.pole_score[0] = 1200; _menu.pole_hviezdy[0] = 2; _menu.pole_hviezdy[1] = 3;
		_menu.uloz_hru();
		_menu.pole_score = new int[32]; _menu.pole_hviezdy = new int[32];

		Host.load("_menu");
		Host.seconds(3f);

		Assert.Equal("TOTAL SCORE\n1200", GameObject.Find("levelky/total_score").GetComponent<TextMeshProUGUI>().text);
		Assert.EndsWith(">5", GameObject.Find("levelky/total_stars").GetComponent<TextMeshProUGUI>().text);
		foreach (string b in new[] { "play_btn", "options_btn", "how_btn", "more_btn" }) Assert.Equal(60f, hra.pos(b).x);
		Assert.Equal(-212f, hra.pos("titulok").y);
		Assert.Null(GameObject.Find("Canvas_zakrytie/zakrytie"));
		Assert.True(GameObject.Find("Canvas/gramec/xmelodia1").GetComponent<AudioSource>().isPlaying);
		Assert.Empty(Host.exceptions);
	}
}
