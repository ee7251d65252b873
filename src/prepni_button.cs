/*
 * Toggles music or sound effects when the button is pressed. The object's name picks which mixer
 * parameter changes, and the sprite swaps between the two images. The choice is stored in
 * PlayerPrefs as 0 for on or -80 for off, then player_prefs reloads the settings and refreshes the
 * sound buttons.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
public class prepni_button : MonoBehaviour {

	public Sprite myFirstImage;
	public Sprite mySecondImage;
	Image image;
	public bool zapnuty = true;
	public AudioMixer masterMixer;
	[HideInInspector]
	public player_prefs pp;

	void Start () {
		image = GetComponent<Image>();
		pp = Camera.main.GetComponent<player_prefs>();
	}

	public void prepni(){	
	
		zapnuty = !zapnuty;
		
		if (gameObject.name == "music_btn" || gameObject.name == "music_toggle"){		
			
			//nastav volume
			if (zapnuty){
				masterMixer.SetFloat("music_volume", _menu.zmena_decibelov_music);
				image.sprite = myFirstImage;
				PlayerPrefs.SetInt("riorex_music_volume", 0);
			}else{
				// -80 dB is the lowest level an AudioMixer volume takes, which makes the channel
				// silent.
				masterMixer.SetFloat("music_volume", -80);
				image.sprite = mySecondImage;
				PlayerPrefs.SetInt("riorex_music_volume", -80);
			}
			
		}


		if (gameObject.name == "sound_fx_btn" || gameObject.name == "sound_fx_toggle"){		
			
			//nastav volume
			if (zapnuty){
				masterMixer.SetFloat("sound_fx_volume", _menu.zmena_decibelov_sound_fx);
				image.sprite = myFirstImage;
				PlayerPrefs.SetInt("riorex_sound_fx_volume", 0);
			}else{
				masterMixer.SetFloat("sound_fx_volume", -80);
				image.sprite = mySecondImage;
				PlayerPrefs.SetInt("riorex_sound_fx_volume", -80);
			}
		
		}	
		
		
		//uloz
		PlayerPrefs.Save();
		
		//nacitaj normalne nastavenia
		pp.nacitaj();
		pp.nastav_tlacidla_zvuku();

	}	
	
}
