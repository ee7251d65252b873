/*
 * Locks a wheel's rotation once its Rigidbody2D angle passes 360 degrees either way, and the flag
 * then stops further checks.
 */
using UnityEngine;

public class pseudolimit_koleso : MonoBehaviour {

	Rigidbody2D rb;
	bool zablokovane = false;
	float limit_uhol = 360;
	
	void Start () {
		rb = GetComponent<Rigidbody2D>();
	}

	void Update () {
		if (!zablokovane){
			if ( rb.rotation > limit_uhol || rb.rotation < -1 * limit_uhol ){
				zablokovane = true;
				rb.constraints = RigidbodyConstraints2D.FreezeRotation;
			}
		}
	}
}
