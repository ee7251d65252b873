/*
 * Follows the trex at the offset it had at start and tracks overlapping objects whose names
 * contain walker, keeping them in entry order in walkers. Each physics step reads the angle of the
 * last one into uhol_walker, keeping it only near level, and copies its koef_spomalenia_vystup
 * when it has walker_vlastnosti. Leaving a walker while the trex moves upward in its run or walk
 * animation zeroes the trex's vertical velocity.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class dotyk_walker : MonoBehaviour
{

	public int pocet_dotykov;
	public bool dotyk;
	public float uhol_walker;
	public List<GameObject> walkers = new List<GameObject> ();

	GameObject walker;
	Collider2D rex_coll;
	[HideInInspector]
	public float koef_spomalenia_vystup = 1;
	Vector2 delta_pos;

	void Start()
	{
		rex_coll = GameObject.Find ("trex").GetComponent<Collider2D> ();
		// delta_pos is the trex position minus this object's position, so subtracting it in
		// FixedUpdate keeps the starting offset.
		delta_pos = rex_coll.transform.position - transform.position;
	}

	void FixedUpdate()
	{
		transform.position = (Vector2)rex_coll.transform.position - delta_pos;

		if (walkers.Count != 0)
		{
			walker = walkers.Last();
			uhol_walker = walker.transform.rotation.eulerAngles.z;

			// Angles arrive in the range 0 to 360. For example, 30 and 330 pass through unchanged,
			// while 90 or 270 become 0.
			if (uhol_walker > 45 && uhol_walker < 180)
			{
				uhol_walker = 0;
			}

			if (uhol_walker < 315 && uhol_walker > 180)
			{
				uhol_walker = 0;
			}

			// koef_spomalenia_vystup keeps its last value when the walker lacks walker_vlastnosti
			// or when no walker remains.
			if (walker.GetComponent<walker_vlastnosti> () != null)
			{
				koef_spomalenia_vystup = walker.GetComponent<walker_vlastnosti> ().koef_spomalenia_vystup;
			}
		}
		else
		{
			uhol_walker = 0;
		}
	}


	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.name.IndexOf ("walker") > -1)
			{
				pocet_dotykov ++;
				vyhodnot_dotyk ();
				walker = other.gameObject;
			walkers.Add (walker);
			}
	}

	void OnTriggerExit2D(Collider2D other)
	{
			if (other.name.IndexOf("walker") > -1)
			{
				pocet_dotykov --;
				vyhodnot_dotyk ();
				walker = other.gameObject;
			
			walkers.Remove (walker);
			walker = null;

			if (rex_coll.GetComponent<Rigidbody2D>().velocity.y > 0)
			{
				if (rex_coll.GetComponent<dino_controller>().anim_isplaying("dino_run") 
					|| rex_coll.GetComponent<dino_controller>().anim_isplaying("dino_walk")
				) {
					print ("spomalujem y pri walkeri");
					rex_coll.GetComponent<Rigidbody2D> ().velocity = new Vector2 (rex_coll.GetComponent<Rigidbody2D> ().velocity.x, 0);
				}
			}
		}
	}

	void vyhodnot_dotyk()
	{
		if (pocet_dotykov > 0)
		{
			dotyk = true;
		}
		else
		{
			dotyk = false;
		}
	}
}
