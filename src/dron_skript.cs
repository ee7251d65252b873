/*
 * Once the trex comes within aktivacna_vzd of the child karoseria, that body is pushed each
 * physics step so it hovers about x_max to the right of the trex and y_max above it.
 */
using UnityEngine;

public class dron_skript : MonoBehaviour {

	bool aktivovany;
	public float aktivacna_vzd = 10;
	public float x_max = 4;
	public float y_max = 6;
	Transform rex;
	Transform karo;
	Rigidbody2D rb;
	Transform bod_tahania;

	void Start () {
		karo = transform.Find ("karoseria");
		rb = transform.Find ("karoseria").GetComponent<Rigidbody2D> ();
		rex = GameObject.Find ("trex").transform;
		bod_tahania = karo.Find ("bod_tahania");
	}

	void FixedUpdate () {
		if(aktivovany==false && Vector2.Distance(rex.position,karo.position) < aktivacna_vzd)
		{
			aktivovany = true;
		}

		if(aktivovany==false)
		{
			return;
		}

		// With y_max at 6, a gap above 6 pushes down and a gap below 5.5 pushes up. A gap between
		// 5 and 6 also has its vertical velocity scaled by 0.95 each step.
		if (karo.position.y - rex.position.y > y_max) {
			rb.AddForce(Vector2.up*-30);
		}

		if (karo.position.y - rex.position.y < (y_max-0.5f)) {
			rb.AddForce(Vector2.up*30);
		}

		if (karo.position.y - rex.position.y < y_max) {
			if (karo.position.y - rex.position.y > (y_max-1f)) {
				rb.velocity = new Vector2 (rb.velocity.x, rb.velocity.y*0.95f);
			}
		}

		// The horizontal pull acts at bod_tahania, not at the centre of mass, so it can also turn
		// the body. Inside the band from x_max minus 1 to x_max, horizontal velocity is scaled by
		// 0.8.
		if (karo.position.x - rex.position.x > x_max) {
			rb.AddForceAtPosition(Vector2.right*-30,bod_tahania.position);
		}

		if (karo.position.x - rex.position.x < (x_max-0.5f)) {
			rb.AddForceAtPosition(Vector2.right*30,bod_tahania.position);
		}

		if (karo.position.x - rex.position.x < x_max) {
			if (karo.position.x - rex.position.x > (x_max-1f)) {
				rb.velocity = new Vector2 (rb.velocity.x*0.8f, rb.velocity.y);
			}
		}
	}
}
