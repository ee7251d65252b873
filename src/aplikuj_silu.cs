using UnityEngine;

public class aplikuj_silu : MonoBehaviour {

	public Vector2 force;
	public float torque;
	private float start_time;
	public float trvanie = 0.5f;


	// Use this for initialization
	void Start () {
		start_time = Time.time;

	}

	// Update is called once per frame
	void FixedUpdate () {
		// Force and torque are applied on every physics step only during the first trvanie seconds
		// after Start.
		float delta = Time.time - start_time;
		if (delta <= trvanie) {
			
			GetComponent<Rigidbody2D> ().AddForce (force);
			GetComponent<Rigidbody2D> ().AddTorque (torque);
		}

	}
}
