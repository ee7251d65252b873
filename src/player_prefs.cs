/*
 * Applies the saved sound settings at Start: first the mixer volumes, then the sprites of the
 * matching toggle buttons. A stored 0 or a missing key means on.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

//na kamere - nacita nastavenia zvuku a nastavi mixer a tlacidla
public class player_prefs : MonoBehaviour
{
	public AudioMixer masterMixer;

	void Start()
	{
		nacitaj();
		nastav_tlacidla_zvuku();
	}

	bool hudba_zapnuta()
	{
		return PlayerPrefs.GetInt("riorex_music_volume", 0) == 0;
	}

	bool zvuky_zapnute()
	{
		return PlayerPrefs.GetInt("riorex_sound_fx_volume", 0) == 0;
	}

	public void nacitaj()
	{
		// Off sets -80 dB; on uses the level held in _menu.
		masterMixer.SetFloat("music_volume", hudba_zapnuta() ? _menu.zmena_decibelov_music : -80f);
		masterMixer.SetFloat("sound_fx_volume", zvuky_zapnute() ? _menu.zmena_decibelov_sound_fx : -80f);
	}

	public void nastav_tlacidla_zvuku()
	{
		foreach (prepni_button tlacidlo in FindObjectsOfType<prepni_button>())
		{
			string meno = tlacidlo.gameObject.name;
			// Any other prepni_button is skipped, so its sprite is left unchanged.
			if (meno == "music_btn" || meno == "music_toggle") tlacidlo.zapnuty = hudba_zapnuta();
			else if (meno == "sound_fx_btn" || meno == "sound_fx_toggle") tlacidlo.zapnuty = zvuky_zapnute();
			else continue;
			tlacidlo.GetComponent<Image>().sprite = tlacidlo.zapnuty ? tlacidlo.myFirstImage : tlacidlo.mySecondImage;
		}
	}
}
