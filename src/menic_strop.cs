/*
 * Reports a ceiling to dino_controller while rex overlaps this trigger. strop_y becomes this
 * collider's top edge, and it drops back to 0 once the count of rex contacts reaches zero.
 */
using UnityEngine;

public class menic_strop : MonoBehaviour {

	[Tooltip("ak =-1 tak sa ignoruje")]	
	int pocet_dotykov;

	dino_controller dc;

	float max_beta_origial;

	[HideInInspector]
	public float strop_y;

	// Use this for initialization
	void Start () {
		dc = GameObject.Find ("trex").GetComponent <dino_controller>();
	}

	void FixedUpdate () {

	}

	void OnTriggerEnter2D(Collider2D other) 
	{
		if (other.name == "trex") {
			pocet_dotykov++;
			vyhodnot_dotyk ();
		}
	}

	void OnTriggerExit2D(Collider2D other) 
	{
		if (other.name == "trex") {
			pocet_dotykov--;
			vyhodnot_dotyk ();
		}
	}

	void vyhodnot_dotyk() {

		// Bounds are read only on enter and exit, so a collider that moves in between is not
		// tracked.
		strop_y = GetComponent <Collider2D> ().bounds.max.y;

		if (pocet_dotykov > 0) {
			dc.strop_y = strop_y;
		} else {
			dc.strop_y = 0;
		}
	}
}
