/*
 * Each physics step, keeps the collider enabled only while rex moves the way the platform faces
 * (the sign of its world x scale) or is nearly still (|vx| < 0.3). Otherwise he passes through.
 */
using UnityEngine;

public class menic_smerova_platforma : MonoBehaviour {

	Rigidbody2D rex_rb;

	// 1 alebo -1
	float smer_platformy;

	Collider2D coll;

	// Use this for initialization
	void Start () {

		coll = GetComponent <Collider2D> ();
		rex_rb = GameObject.Find ("trex").GetComponent <Rigidbody2D>();

		// Mathf.Sign returns 1 for zero, so a zero scale counts as facing right.
		smer_platformy = Mathf.Sign (transform.lossyScale.x);

		GetComponent <SpriteRenderer>().enabled = false;
	}

	void FixedUpdate () {
		
		float smer_rexa = Mathf.Sign(rex_rb.velocity.x);

		if (smer_rexa == smer_platformy || Mathf.Abs(rex_rb.velocity.x) < 0.3f) {
			coll.enabled = true;
		} else {
			coll.enabled = false;
		}

	}
}
