/*
 * While rex is inside the trigger, each physics step caps his horizontal speed at max_rychlost_x
 * in the enabled directions. With zatlac_do_zeme it also presses him down while he moves in an
 * enabled direction.
 */
using UnityEngine;

public class menic_rychlosti : MonoBehaviour {

	// Use this for initialization
	void Start () {
		rex_rb = GameObject.Find ("trex").GetComponent <Rigidbody2D>();
	}

	[Tooltip("ak =-1 tak sa ignoruje")]	
	public float max_rychlost_x = 1;

	/// <summary>
	/// Counts entries minus exits of colliders on the object named "trex", so several overlapping
	/// colliders keep the zone active until the last one leaves.
	/// </summary>
	int pocet_dotykov;

	public bool zatlac_do_zeme;
	public bool pri_smere_doprava = true;
	public bool pri_smere_dolava;

	Rigidbody2D rex_rb;

	void FixedUpdate () {

		vyhodnot_dotyk ();

	}

	void OnTriggerEnter2D(Collider2D other) 
	{
		if (other.name == "trex")
			pocet_dotykov++;
	}


	void OnTriggerExit2D(Collider2D other) 
	{
		if (other.name == "trex")
			pocet_dotykov--;
	}

	void vyhodnot_dotyk() {

		if (pocet_dotykov > 0) {
			// A value of -1 turns the cap off. For example, with a cap of 1 and speed 4 to the
			// right, speed becomes 1 and vertical speed is kept.
			if (pri_smere_doprava && max_rychlost_x != -1) {
				if (rex_rb.velocity.x > max_rychlost_x * 1)
					rex_rb.velocity = new Vector2 (max_rychlost_x, rex_rb.velocity.y);
			}

			if (pri_smere_dolava && max_rychlost_x != -1) {
				if (rex_rb.velocity.x < max_rychlost_x * -1)
					rex_rb.velocity = new Vector2 (max_rychlost_x * -1, rex_rb.velocity.y);
			}
				
			if (zatlac_do_zeme) {
				if( pri_smere_doprava && rex_rb.velocity.x > 0 || pri_smere_dolava && rex_rb.velocity.x < 0) {
					// Adds a downward force of 100 each physics step while rex is moving the
					// enabled way.
					rex_rb.AddForce (Vector2.up * -100);
				}
			}

		}
	
	}

}
