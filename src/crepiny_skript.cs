/*
 * Spawns debris on Start by cloning the child "crepina" pocet_crepin times. The clones are fanned
 * evenly over min_uhol..max_uhol, launched with random speed plus the parent's velocity, spun
 * randomly, and moved under "bordel". Each clone fades out after cas_destroy plus 0–4 s and is
 * then destroyed; the template is destroyed once cloning is done.
 */
using System.Collections.Generic;
using UnityEngine;

public class crepiny_skript : MonoBehaviour {

	PlaySound ps;

	GameObject vzor;
	public int pocet_crepin = 4;
	public float rychlost=10f;
	public int uhlova_rychlost=2000;
	public float min_uhol;
	public float max_uhol=360;
	[Tooltip("cas po ktorom sa crepina sama znici")]
	public float cas_destroy = 3;


	// Use this for initialization
	void Start () {

		Transform bordel = GameObject.Find ("bordel").transform;

		if (transform.Find ("gramec") != null) {
			ps = transform.Find ("gramec").GetComponent<PlaySound> ();
			zahraj ();
		}

		

		vzor = transform.Find ("crepina").gameObject;

		// Example: 0..360 with 4 pieces gives a step of 90, so the angles are 0, 90, 180 and 270;
		// the upper bound itself is never used.
		float rozpatie = (max_uhol - min_uhol) / pocet_crepin;

		for (int i = 0; i < pocet_crepin; i++) {
			float uhol = min_uhol + i  * rozpatie;

			GameObject crepina = GameObject.Instantiate (vzor, vzor.transform.position, vzor.transform.rotation);
				
			Vector2 smer = Quaternion.Euler (0, 0, uhol) * Vector3.right;
			// With rychlost 10 the bonus ranges from -6 to 2 inclusive, so the speed is 4 to 12.
			float extra_rychlost = _moje.random_range ((int)(rychlost*-0.6f), (int)(rychlost* 0.2f));

			Vector2 rodic_rychlost = Vector2.zero;
			if (transform.parent.GetComponent<Rigidbody2D> () != null) {
				rodic_rychlost = transform.parent.GetComponent<Rigidbody2D> ().velocity;
			}

			// A parent rising faster than 10 passes on only 30% of its whole velocity.
			if (rodic_rychlost.y > 10 ) {
				rodic_rychlost *= 0.3f;
			}


			crepina.GetComponent<Rigidbody2D> ().velocity = smer * (rychlost + extra_rychlost) + rodic_rychlost;
			crepina.GetComponent<Rigidbody2D> ().angularVelocity = _moje.random_range (-1 * uhlova_rychlost, uhlova_rychlost);
			crepina.transform.parent = bordel;

			//sa znici ak ju nic nezdrzuje
			LeanTween.alpha (crepina, 0, 1).setDelay(cas_destroy + _moje.random_range(0,4) ).setDestroyOnComplete (true);
		
		}




			Destroy( vzor);
	}
	void zahraj () {
		List<string> zoznam = new List<string> ();
		foreach (Transform child in transform.Find ("gramec").transform) {
			zoznam.Add (child.name);
		}

		// Picks one child name of "gramec" at random, inclusive of the last index.
		int i = _moje.random_range (0, zoznam.Count - 1);
		ps.zahraj_shot (zoznam [i]);

	}


	

}
