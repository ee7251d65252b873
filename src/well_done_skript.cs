using TMPro;
using UnityEngine;

//na Canvas/well_done - ukaze panel s hviezdami a score a ulozi postup v hre
public class well_done_skript : MonoBehaviour
{
	public static int pocet_hviezd = 0;

	public void well_done_prid()
	{
		gameObject.SetActive(true);
		for (int i = 1; i <= 3; i++)
		{
			// Star i is shown only when i <= pocet_hviezd, so 2 stars shows hviezda01 and
			// hviezda02.
			transform.Find("hviezdy/hviezda0" + i).gameObject.SetActive(i <= pocet_hviezd);
		}
		GameObject buttons = transform.Find("buttons").gameObject;
		// The buttons start at zero scale and grow to 1.2 after 1.4 s.
		LeanTween.scale(buttons, Vector3.zero, 0f);
		LeanTween.scale(buttons, Vector3.one * 1.2f, 0.2f).setDelay(1.4f);
		LeanTween.moveX(GetComponent<RectTransform>(), 0, 0.75f);
		LeanTween.delayedCall(0f, uloz_score); //az ked sa zaratalo aj panko z huby - ciel_skript ho prehltne az po zavolani well done
	}

	void uloz_score()
	{
		int levelka = _moje.levelka_podla_sceny();
		int score = Camera.main.GetComponent<_game>().score_level;
		transform.Find("score_txt").GetComponent<TextMeshProUGUI>().text = "SCORE: " + score;

		//uloz postup - najlepsie hviezdy a score, odomkni dalsiu levelku
		if (levelka > 0)
		{
			// The arrays are indexed from 0 and levels from 1. A levelka of 0 or less saves
			// nothing.
			if (pocet_hviezd > _menu.pole_hviezdy[levelka - 1]) _menu.pole_hviezdy[levelka - 1] = pocet_hviezd;
			if (score > _menu.pole_score[levelka - 1]) _menu.pole_score[levelka - 1] = score;
			if (_menu.levelka < levelka + 1) _menu.levelka = Mathf.Min(levelka + 1, _menu.pole_score.Length); //za poslednou levelkou uz dalsia nie je
			_menu.uloz_hru();
		}
	}
}
