/*
 * Trigger that sets zivot to novy_zivot for a live panko entering it and copies
 * neodhod_pri_odpadnuti into its nastav_panka_skript. A ragdoll torso with target_skript gets the
 * new zivot applied to its target, without the flag.
 */
using UnityEngine;

public class menic_zivota : MonoBehaviour {

	public float novy_zivot;
	public bool neodhod_pri_odpadnuti;

	// Use this for initialization
	void Start () {
		
	}

	void OnTriggerEnter2D(Collider2D other) 
	{
		if (other.GetComponent <panko_controller>()!=null && !other.GetComponent <panko_controller>().odpadnuty) {
			other.GetComponent <nastav_panka_skript>().neodhod_pri_odpadnuti = neodhod_pri_odpadnuti;
			other.GetComponent <panko_controller>().zivot = novy_zivot;

		}

		// ragdoll
		if (other.gameObject.name.IndexOf ("torso_ragdoll") > -1 && other.transform.GetComponent<target_skript> () != null) {
			other.transform.GetComponent<target_skript>().target.gameObject.GetComponent <panko_controller>().zivot = novy_zivot;
		}


	}
}
