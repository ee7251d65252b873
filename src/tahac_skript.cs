using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Drives a truck that wakes when its body comes within aktivacna_vzd on the x axis ahead of the
/// trex. It then holds still for 1 second and afterwards drives right at a speed set by position,
/// damage and how many have been eaten. Engine pitch follows speed, and if the truck passes
/// border_right the level fails.
/// </summary>
public class tahac_skript : MonoBehaviour
{
	float aktivacna_vzd = 30f;
	Transform rex;
	bool aktivny;
	AudioSource snd;
	Rigidbody2D karo_rb;
	float vzd;
	float rychlost = 20f;
	/// <summary>
	/// Distance thresholds indexed by _game.pocet_eaten: the more eaten, the closer the trex must
	/// be before the truck slows down.
	/// </summary>
	List<float> vzdialenosti = new List<float>() { 20f, 17f, 15f, 10f, 5f, 0};
	Transform hranica_plnej_rychlosti_tahaca;
	float border_right_x;


	// Use this for initialization
	void Start () 
	{
		rex = GameObject.Find ("trex").transform;
		snd = transform.Find ("karoseria/snd").GetComponent<AudioSource> ();
		karo_rb = transform.Find ("karoseria").GetComponent<Rigidbody2D> ();
		hranica_plnej_rychlosti_tahaca = GameObject.Find ("hranica_plnej_rychlosti_tahaca").transform;
		// Hands the wreck child to dino_controller for its predmet_na_kukanie_po_well_done.
		rex.GetComponent<dino_controller>().predmet_na_kukanie_po_well_done = transform.Find ("karoseria/vrak").gameObject;
		border_right_x = GameObject.Find ("border_right").transform.position.x;
	}



	void FixedUpdate () 
	{
	
		// The distance is positive while the truck is to the right of the trex, so activation
		// happens once the gap drops below 30, including when the trex is already past it.
		vzd = karo_rb.transform.position.x - rex.position.x;

		if (!aktivny && vzd < aktivacna_vzd)
		{
			aktivny = true;

			// The body is frozen for 1 second after activation, then all constraints are released.
			karo_rb.constraints = RigidbodyConstraints2D.FreezeAll;
			LeanTween.delayedCall (1f, () => {
				karo_rb.constraints = RigidbodyConstraints2D.None;});
		}

		if (aktivny)
		{
			nastav_rychlost_trucku ();
		}

		//zmena pitchu
		float speed = Mathf.InverseLerp (0, 10, karo_rb.velocity.magnitude);
		if (aktivny)
			snd.pitch = Mathf.Lerp (0.9f, 2f, speed);
		else
			snd.pitch = 0.7f;

		//ak dojde truck na koniec, level je prehraty
		if (!_game.failed_vybehlo)
		{
			// The failure is reported only while _game.failed_vybehlo is false.
			if (karo_rb.transform.position.x > border_right_x)
			{
				Camera.main.GetComponent<_game> ().failed_prid ("truck escaped");
			}
		}
	}

	/// <summary>
	/// A damaged truck (zivot below 80) only loses 10% of its x speed each step, for example 20 →
	/// 18 → 16.2, and ignores the other rules.
	/// </summary>
	void nastav_rychlost_trucku()
	{
		//rychlosť sa znižuje podľa toho aké je auto ničené:
		if (GetComponent<auto_skript> ().zivot < 80)
		{
			karo_rb.velocity = new Vector2 (karo_rb.velocity.x * 0.9f, karo_rb.velocity.y);
			return;
		}

		//nastavenie rychlosti
		if (karo_rb.transform.position.x > hranica_plnej_rychlosti_tahaca.position.x) {
			
			//rychlost podla vzdialenosti od rexa, prah sa urci podla poctu zjedenych
			if (vzd < vzdialenosti [_game.pocet_eaten]) {
				// Past the boundary, a trex closer than the threshold means 15; otherwise the
				// truck keeps rychlost, 20. Before the boundary it drives at 30.
				karo_rb.velocity = new Vector2 (15f, karo_rb.velocity.y);
			}
			else {
				karo_rb.velocity = new Vector2 (rychlost, karo_rb.velocity.y);
			}
		} else {
			karo_rb.velocity = new Vector2 (30, karo_rb.velocity.y);
		}

	}

}
