using UnityEngine;

//v unite to nastavuje dva loga podla toho ci je celay untiy hra ukradnuta. Pri vypadku hryy sa aj zmeni logo
//toto je pre google_play
public class nastav_logo2 : MonoBehaviour
{
	GameObject google01_btn;


	int hra_ukradnuta_zaloha=-1;
	// Use this for initialization
	void Start ()
	{
		google01_btn=transform.Find("google01_btn").gameObject;

		google01_btn.SetActive(false);
// An extra check runs 0.4 s after start. If the value is still -1, neither branch runs and the
// button stays hidden.
LeanTween.delayedCall(0.4f,()=>nastav_logo_podla_ukradnutia());

	}
	
	// Update is called once per frame
	void Update ()
	{
		if(site_lock_skript.hra_ukradnuta==-1) return;
		if(site_lock_skript.hra_ukradnuta!=hra_ukradnuta_zaloha)
		nastav_logo_podla_ukradnutia();

		hra_ukradnuta_zaloha=site_lock_skript.hra_ukradnuta;
	}

	void nastav_logo_podla_ukradnutia()
	{
		
		// Only 1 shows the button. 0 hides it, and any other value leaves it unchanged.
		if(site_lock_skript.hra_ukradnuta==1)
		{
			google01_btn.SetActive(true);
		}

		if(site_lock_skript.hra_ukradnuta==0)
		{
			google01_btn.SetActive(false);
		}
	}
}
