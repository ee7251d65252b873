/*
 * Keeps the karoseria body unsimulated until the trex is within min_vzd_x horizontally, then lets
 * it fall with its descent held near rychlost_pristavania and a torque turning it upright. Once
 * its vertical speed has stayed under 0.5 for more than half a second, it counts as landed. This
 * happens once, and it then calls vypusti_pasazierov(false) on a sibling named pasazieri, if one
 * exists.
 */
using UnityEngine;

public class heli_skript : MonoBehaviour {
	public float rychlost_pristavania = 2f;
	public float rychlost_vyrovnavania = 300f;

	public float min_vzd_x=15;

	Transform karo;
	Rigidbody2D karo_rb;
	bool aktivacia;
	bool pristanie;
	GameObject rex;
	float trvanie_pristatia;

	void Start () {
		karo = transform.Find ("karoseria");
		karo_rb = karo.GetComponent<Rigidbody2D> ();
		rex = GameObject.Find ("trex").gameObject;
		karo_rb.simulated = false;
	}

	void FixedUpdate () {

		if (aktivacia == false) {
			if (Mathf.Abs (karo.position.x - rex.transform.position.x) < min_vzd_x) {
				aktivacia = true;
				karo_rb.simulated = true;

			}
		}
		// An upward push of 500 is applied whenever the body falls faster than
		// rychlost_pristavania, which slows the descent.
		if (karo_rb.velocity.y < rychlost_pristavania * -1) {
			karo_rb.AddForce (Vector2.up * 500);
		}

		float heli_angle = karo.rotation.eulerAngles.z;

		// Maps the angle into the range -180 to 180 so the torque turns the short way. For
		// example, 350 becomes -10, and the default rychlost_vyrovnavania then gives a torque of
		// 300 * 10/100 = 30.
		if (heli_angle > 180) {
			heli_angle -= 360;
		}

		if (heli_angle < -180) {
			heli_angle += 360;
		}
		
		karo_rb.AddTorque (rychlost_vyrovnavania * (-heli_angle/100));

		if (aktivacia == true) {

			if (Mathf.Abs (karo_rb.velocity.y) < 0.5f) {
				trvanie_pristatia += Time.deltaTime;
			} else {
				trvanie_pristatia = 0;
			}
		}
		else{
			trvanie_pristatia = 0;
		}

		if (pristanie == false && aktivacia == true && trvanie_pristatia > 0.5f) {
			pristanie = true;

			if (transform.parent.Find ("pasazieri") != null) {
				transform.parent.Find ("pasazieri").GetComponent<pasazieri_skript> ().vypusti_pasazierov (false);
			}
		}

	}
}
