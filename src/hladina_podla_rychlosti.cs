/*
 * Switches this body between the hladina_pomala and hladina_rychla layers as its speed crosses
 * hranica_rychlost; a speed exactly at the threshold counts as slow. The ignore-collision call
 * against the trex collider is repeated after each switch. A collision with an object whose name
 * contains panko sets neodhod_pri_odpadnuti, takes 10 zivot and calls odpadni and zahraj_rev on
 * it.
 */
using UnityEngine;

public class hladina_podla_rychlosti : MonoBehaviour {

	public string hladina_pomala="objekt";
	public string hladina_rychla="objekt_dotyk";
	public float hranica_rychlost = 3;
	public bool odpadni_panka = true;
	Collider2D trex;

	void Start()
	{
		trex = GameObject.Find("trex").GetComponent<Collider2D>();
		Physics2D.IgnoreCollision(trex,GetComponent<Collider2D>());
	}

	void FixedUpdate () {
		// Each check fires only from the opposite layer, so the layer changes once per crossing,
		// not on every step.
		if (GetComponent<Rigidbody2D>().velocity.magnitude > hranica_rychlost && gameObject.layer == LayerMask.NameToLayer (hladina_pomala)) {
			gameObject.layer= LayerMask.NameToLayer (hladina_rychla);
			Physics2D.IgnoreCollision(trex,GetComponent<Collider2D>());
		}

		if (GetComponent<Rigidbody2D>().velocity.magnitude <= hranica_rychlost && gameObject.layer == LayerMask.NameToLayer (hladina_rychla)) {
			gameObject.layer= LayerMask.NameToLayer (hladina_pomala);
			Physics2D.IgnoreCollision(trex,GetComponent<Collider2D>());
		}

	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		if (coll.gameObject.name.IndexOf("panko") > -1) {

			coll.gameObject.GetComponent<nastav_panka_skript> ().neodhod_pri_odpadnuti = true;
			coll.gameObject.GetComponent<panko_controller> ().zivot -= 10;
			coll.gameObject.GetComponent<panko_controller> ().odpadni ();
			coll.gameObject.GetComponent<panko_controller> ().zahraj_rev ();
		}
	}
}
