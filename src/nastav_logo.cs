using UnityEngine;

//v unite to nastavuje dva loga podla toho ci je celay untiy hra ukradnuta. Pri vypadku hryy sa aj zmeni logo
public class nastav_logo : MonoBehaviour
{
	GameObject norronor01_btn;
	GameObject aldelio01_btn;

	int hra_ukradnuta_zaloha=-1;
	// Use this for initialization
	void Start ()
	{
		norronor01_btn=transform.Find("norronor01_btn").gameObject;
		aldelio01_btn=transform.Find("aldelio01_btn").gameObject;

		norronor01_btn.SetActive(false);
		aldelio01_btn.SetActive(false);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// -1 means undecided. Nothing happens until site_lock_skript sets 0 or 1, so both logos
		// stay hidden.
		if(site_lock_skript.hra_ukradnuta==-1) return;

		// Logos are set only when the value changes, not every frame.
		if(site_lock_skript.hra_ukradnuta!=hra_ukradnuta_zaloha)
		nastav_logo_podla_ukradnutia();

		hra_ukradnuta_zaloha=site_lock_skript.hra_ukradnuta;
	}

	void nastav_logo_podla_ukradnutia()
	{
		// 1 shows aldelio01_btn, and 0 shows norronor01_btn.
		if(site_lock_skript.hra_ukradnuta==1)
		{
			norronor01_btn.SetActive(false);
			aldelio01_btn.SetActive(true);
		}

		if(site_lock_skript.hra_ukradnuta==0)
		{
			norronor01_btn.SetActive(true);
			aldelio01_btn.SetActive(false);
		}
	}
}
