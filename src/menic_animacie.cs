/*
 * Trigger that switches the Animator state of the first panko to enter, changing it to
 * nova_animacia. The panko must not be odpadnuty, must have typ_zbran 0 and must not be zmrznuty.
 * After that one switch, the trigger ignores everyone.
 */
using UnityEngine;

public class menic_animacie : MonoBehaviour {

	bool animacia_zmenena;

	public string nova_animacia = "panko_pstros";

	// Use this for initialization
	void Start () {
		
	}

	void OnTriggerEnter2D(Collider2D other) 
	{

		// kvoli tomu aby sa to fungovalo len raz
		if (!animacia_zmenena && other.GetComponent<panko_controller>()!=null && !other.GetComponent <panko_controller>().odpadnuty && other.GetComponent <nastav_panka_skript>().typ_zbran==0 && !other.GetComponent <nastav_panka_skript>().zmrznuty) {

			animacia_zmenena = true;

				other.GetComponent <Animator> ().Play (nova_animacia);

				// For state names containing "pstros", the panko is also set statik, stops
				// watching rex and loses its horizontal speed.
				if (nova_animacia.IndexOf ("pstros") > -1) {
					other.GetComponent <nastav_panka_skript> ().statik = true;
					other.GetComponent <nastav_panka_skript> ().kukanie_na_rexa = false;
					other.GetComponent <Rigidbody2D> ().velocity = new Vector2 (0, other.GetComponent <Rigidbody2D> ().velocity.y);
				}
			}
	}
}
