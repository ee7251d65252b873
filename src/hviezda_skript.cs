/*
 * Runs a collectible star through its stages. The first trigger contact with a body that has a
 * Rigidbody2D attaches the star to it by FixedJoint2D. When that body is gone, inactive or has its
 * sprite hidden, the star is released as a visible falling piece and numbered through the static
 * well_done_skript.pocet_hviezd. Three seconds after release it stops simulating and flies to the
 * particles of hviezda01, 02 or 03 under hviezdicky, chosen by its number. It then shows that
 * slot, plays positivewin and destroys itself.
 */
using UnityEngine;

public class hviezda_skript : MonoBehaviour {

	
	bool hviezda_prichytena;
	bool hviezda_aktivovana;
	bool goto_canvas;
	dino_controller dc;
	float cas;
	Transform target;
	Transform target1;
	Transform target2;
	Transform target3;
	int cislo_hviezdy;

	Rigidbody2D rb;
	bool animacia_ukoncena;
	float inkrisik;
	PlaySound ps;
	
	void Start () {
		GetComponent<SpriteRenderer>().enabled = false;
		dc = GameObject.Find ("trex").GetComponent<dino_controller> ();
		target1 = GameObject.Find("hviezdicky").transform.Find("hviezda01/particles").transform;
		target2 = GameObject.Find("hviezdicky").transform.Find("hviezda02/particles").transform;
		target3 = GameObject.Find("hviezdicky").transform.Find("hviezda03/particles").transform;

		// The three star slots start hidden, and ukaz_hviezdu_canvas shows one of them for each
		// collected star.
		target1.parent.gameObject.SetActive (false);
		target2.parent.gameObject.SetActive (false);
		target3.parent.gameObject.SetActive (false);
		rb = GetComponent<Rigidbody2D> ();
		ps = GameObject.Find ("Canvas/gramec").GetComponent<PlaySound> ();
	}
	
	// Update is called once per frame
	void Update () {
		if(hviezda_prichytena==true && hviezda_aktivovana==false)
		{
			// Release happens once, when the attached body is missing, inactive or no longer
			// drawn.
			if (GetComponent<FixedJoint2D> ().connectedBody == null || GetComponent<FixedJoint2D> ().connectedBody.gameObject.activeSelf == false
				|| GetComponent<FixedJoint2D> ().connectedBody.GetComponent<SpriteRenderer>().enabled == false
			) {
				hviezda_aktivovana = true;
				rb.mass = 1;
				GetComponent<FixedJoint2D> ().enabled = false;
				GetComponent<Collider2D> ().isTrigger = false;
				GetComponent<Collider2D>().gameObject.layer = LayerMask.NameToLayer("crepina");
				rb.simulated = true;
				GetComponent<SpriteRenderer>().enabled = true;
				transform.Find ("particles").GetComponent<ParticleSystem> ().Play ();
				rb.velocity = new Vector2 (dc.facing_right_f *3f, 8);
				well_done_skript.pocet_hviezd++;
				// The counter is shared by all stars, so the first released star gets 1 and the
				// second gets 2; any later star maps to the third slot.
				cislo_hviezdy = well_done_skript.pocet_hviezd;
				LeanTween.delayedCall (0.2f, () => {
					ps.zahraj_shot ("respawn");
				});
			}
		}

		if (hviezda_aktivovana == true) {
			cas += Time.deltaTime;
		}

		if (hviezda_aktivovana == true && rb != null && cas > 3) {
			hviezda_objekt_odid ();
		}

		if (goto_canvas == true && animacia_ukoncena==false) {

			if (cislo_hviezdy == 1) {
				target = target1;
			}

			if (cislo_hviezdy == 2) {
				target = target2;
			}

			if (cislo_hviezdy >= 3) {
				target = target3;
			}
			// The Lerp factor grows each frame. At 60 frames per second, inkrisik adds about
			// 0.0033 and the extra term is about 0.067, so the first step covers about 7 percent
			// of the remaining distance and later steps cover more.
			inkrisik += (Time.deltaTime / 5);
			transform.position = Vector3.Lerp (transform.position, target.position, inkrisik + Time.deltaTime * 4f);

			// The flight finishes within 0.45 of the slot, or once cas, which still counts from
			// release, passes 8 seconds.
			if (Vector2.Distance (transform.position, target.position) < 1f*0.45f || cas>8) {
				animacia_ukoncena = true;
				ukaz_hviezdu_canvas ();
			}
		}
	}

	void hviezda_objekt_odid()
	{
		
		rb.simulated = false;
		goto_canvas = true;
	}

	void ukaz_hviezdu_canvas()
	{

		if (cislo_hviezdy == 1) {
			target1.parent.gameObject.SetActive (true);
		}

		if (cislo_hviezdy == 2) {
			target2.parent.gameObject.SetActive (true);
		}

		if (cislo_hviezdy >= 3) {
			target3.parent.gameObject.SetActive (true);
		}

		ps.zahraj_shot ("positivewin");



		Destroy(gameObject);
	}

	void OnTriggerEnter2D (Collider2D coll) {
		// The star attaches only once; later contacts are ignored, even after release.
		if (hviezda_prichytena == false && coll.gameObject.GetComponent<Rigidbody2D> () != null) {
			hviezda_prichytena = true;
			GetComponent<FixedJoint2D>().connectedBody = coll.gameObject.GetComponent<Rigidbody2D> ();
			GetComponent<FixedJoint2D> ().enabled = true;
		}
	}

}
