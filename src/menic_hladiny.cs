/*
 * Trigger zone that moves figures behind the scene while they are inside it. On enter it applies
 * sorting layer "panko_vzadu", and on exit "panko_vpredu". For a live panko, the layer goes on the
 * object itself and is also written to aktualna_hladina. For a ragdoll torso carrying
 * target_skript, the change goes on the torso's parent and on the target's object. The target's
 * panko_controller also gets aktualna_hladina updated.
 */
using UnityEngine;

public class menic_hladiny : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

	void OnTriggerEnter2D(Collider2D other) 
	{
		if (other.GetComponent <panko_controller>() != null && !other.GetComponent <panko_controller>().odpadnuty) {

			print (	"menim hladinu ......" );

			// bones is forced active only for the duration of the layer change. It is then set
			// back to its prior state, so its active flag ends up unchanged.
			bool bones_je_aktivny = other.GetComponent <panko_controller>().bones.gameObject.activeSelf;
					other.GetComponent <panko_controller>().bones.gameObject.SetActive (true);
					_moje.zmen_hladinu (other.gameObject, "panko_vzadu");
					other.GetComponent <panko_controller>().aktualna_hladina = "panko_vzadu";
					other.GetComponent <panko_controller>().bones.gameObject.SetActive (bones_je_aktivny);
		}

		// ragdoll
		if (other.gameObject.name.IndexOf ("torso_ragdoll") > -1 && other.transform.GetComponent<target_skript> () != null) {
			// A ragdoll is handled whether or not its panko is odpadnuty, since this check does
			// not look at that flag.
			_moje.zmen_hladinu (other.transform.parent.gameObject, "panko_vzadu");

			_moje.zmen_hladinu (other.transform.GetComponent<target_skript>().target.gameObject, "panko_vzadu");
			other.transform.GetComponent<target_skript>().target.gameObject.GetComponent <panko_controller>().aktualna_hladina = "panko_vzadu";
		}
	}

	void OnTriggerExit2D(Collider2D other) 
	{
		if (other.GetComponent <panko_controller>() != null && !other.GetComponent <panko_controller>().odpadnuty) {
			_moje.zmen_hladinu (other.gameObject, "panko_vpredu");
			other.GetComponent <panko_controller>().aktualna_hladina = "panko_vpredu";
		}


		// ragdoll
		if (other.gameObject.name.IndexOf ("torso_ragdoll") > -1 && other.transform.GetComponent<target_skript> () != null) {
			_moje.zmen_hladinu (other.transform.parent.gameObject, "panko_vpredu");

			_moje.zmen_hladinu (other.transform.GetComponent<target_skript>().target.gameObject, "panko_vpredu");
			other.transform.GetComponent<target_skript>().target.gameObject.GetComponent <panko_controller>().aktualna_hladina = "panko_vpredu";
		}
	}

}
