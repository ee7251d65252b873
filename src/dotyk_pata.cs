/*
 * Remembers in rozpucenec a panko or a non-kamion car body touched by the foot trigger, but only
 * while the trex dino_controller is jumping or landing; the slot is cleared when that object
 * leaves.
 */
using UnityEngine;

public class dotyk_pata : MonoBehaviour {

	[HideInInspector]
	public GameObject rozpucenec;
	dino_controller dico;

	void Start()
	{
		dico = GameObject.Find ("trex").GetComponent<dino_controller> ();
	}

	void OnTriggerEnter2D (Collider2D other) {
		// Contacts outside a jump or landing are ignored, and so are contacts while the trex rises
		// faster than 0.1.
		if ((dico.je_v_landingu == false && dico.je_v_skoku == false) || dico.GetComponent<Rigidbody2D> ().velocity.y > 0.1f) {
			return;
		} else {
			
			if (other.name.IndexOf ("panko") > -1) {
				rozpucenec = other.gameObject;
			}

			if (other.name.IndexOf ("karoseria") > -1 && other.transform.parent.GetComponent<auto_skript>().kamion==false) {
				rozpucenec = other.gameObject;
			}
		}

	}

	void OnTriggerExit2D (Collider2D other) {
		if (other.gameObject == rozpucenec) {
			rozpucenec = null;
		}
	}
}
