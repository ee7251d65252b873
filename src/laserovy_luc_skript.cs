/*
 * Each frame after movement, casts a 2D ray along the object's local right axis against the "poda"
 * and "trex_coll" layers. On a hit it places the end marker at the hit point and stretches the
 * line from the object to that marker. A collider whose name contains "huba" or "detektor" counts
 * as a miss.
 */
using UnityEngine;

public class laserovy_luc_skript : MonoBehaviour {

	GameObject laser_koniec;

	LineRenderer ciara;

	// Use this for initialization
	void Start () {
		laser_koniec = transform.Find ("laser_koniec").gameObject;
		ciara = GetComponent<LineRenderer> ();
		GetComponent<SpriteRenderer> ().enabled = false;

    }

	// Update is called once per frame
	void LateUpdate () {

		// smer
		RaycastHit2D hit = Physics2D.Raycast (transform.position, transform.TransformDirection (Vector2.right),Mathf.Infinity,1<<LayerMask.NameToLayer("poda") | 1<<LayerMask.NameToLayer("trex_coll"));

		if (hit.collider != null && hit.collider.name.IndexOf("huba") == -1 && hit.collider.name.IndexOf("detektor") == -1) {
			laser_koniec.SetActive (true);
			laser_koniec.transform.position = hit.point;

			ciara.SetPosition (0, transform.position);
			ciara.SetPosition (1,	laser_koniec.transform.position);
		} else {
			// On a miss, only the marker is hidden; the line renderer keeps the positions from the
			// last hit.
			laser_koniec.SetActive (false);
		}
	}

}
