/*
 * Picks a homing target for the parent rocket from objects that enter this trigger. A player
 * rocket (moja_strela) takes helicopter bodies, prefers panko or ragdoll objects over car bodies,
 * and takes a car body only when nothing is set. An enemy rocket targets the mieritko object once
 * the trex enters.
 */
using UnityEngine;

public class detektor_raketa : MonoBehaviour {

public GameObject target;

	bool moja_strela;
	raketa_skript rs;

	// Use this for initialization
	void Start () {
		rs = transform.parent.GetComponent<raketa_skript>();
	}
	
	void FixedUpdate () {
		//pozri sa ci target moze mat gravitaciu
		if (target != null && target.GetComponent<Rigidbody2D>() != null){
			if (!target.GetComponent<Rigidbody2D>().simulated){
				target = null;
			}
		}


	}

	void OnTriggerEnter2D (Collider2D other) {
		rs = transform.parent.GetComponent<raketa_skript>();
		// moja_strela is read again on every entry, so the parent rocket's current flag is used.
		moja_strela = rs.moja_strela;
		if (moja_strela){
			if (other.gameObject.name == "karoseria" && other.transform.parent.gameObject.name.IndexOf("heli")==0){
				target = other.gameObject;
			}

			if (other.gameObject.name.IndexOf("detektor")==-1){
				if (other.gameObject.name.IndexOf("panko")==0 || other.gameObject.name.IndexOf("_ragdollxxx")>-1){ //panko v hube/zabite su ragdolls
					// A panko or ragdoll replaces the target only when none is set or the current
					// target's parent name starts with auto.
					if (target == null || target.transform.parent.name.IndexOf("auto")==0){
						target = other.gameObject;
					}
				}
			}

			if (other.gameObject.name == "karoseria" && other.transform.parent.gameObject.name.IndexOf("auto")==0 && target == null){
				target = other.gameObject;
			}

		}

		if (!moja_strela && other.gameObject.name == "trex" && target == null){		
			target = GameObject.Find("mieritko");
		}
	}

	void OnTriggerExit2D (Collider2D other) {
		if (other.gameObject == target){
		}
	}
}
