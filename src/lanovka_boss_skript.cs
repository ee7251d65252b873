/*
 * Drives a cable car that starts once it is less than aktivacna_vzd ahead of the trex on x. It
 * then patrols around the trex, turning back when it gets more than 20 units past it in either
 * direction. The passenger is flipped to face the trex, and the engine sound's pitch follows the
 * car's speed.
 */
using UnityEngine;

public class lanovka_boss_skript : MonoBehaviour
{
	Transform rex;
	bool aktivny;
	AudioSource snd;
	Rigidbody2D karo_rb, koleso;
	float vzd;
	float aktivacna_vzd = 199;
	float rychlost = 5;
	float smer = -1;
	float koef = .6f;
	float border_right_x;
	Transform pasazier;


	void Start() 
	{
		rex = GameObject.Find("trex").transform;
		snd = transform.Find("karoseria/snd").GetComponent<AudioSource>();
		karo_rb = transform.Find("karoseria").GetComponent<Rigidbody2D>();
		koleso = transform.Find("koleso_predne").GetComponent<Rigidbody2D>();
		rex.GetComponent<dino_controller>().predmet_na_kukanie_po_well_done = transform.Find("karoseria/vrak").gameObject;
		border_right_x = GameObject.Find("border_right").transform.position.x;
		pasazier = transform.parent.Find("pasazieri/panko_policajt_v_aute").transform;
	}

	void FixedUpdate()
	{
		vzd = karo_rb.transform.position.x - rex.position.x;
		if(!aktivny)
		{
			if(vzd < aktivacna_vzd)
			{
				aktivny = true;
				snd.Play();
				karo_rb.constraints = RigidbodyConstraints2D.FreezeRotation;
				LeanTween.delayedCall(1, () =>
				{
					karo_rb.constraints = RigidbodyConstraints2D.None;
				});
			}
		}

		if(aktivny)
			nastav_rychlost_trucku();

		// Speeds from 0 to 10 map to 0 to 1: speed 5 gives 0.5 and a pitch of 1.0, and anything
		// above 10 clamps to 1.1.
		float normalizovana_rychlost = Mathf.InverseLerp(0, 10, karo_rb.velocity.magnitude);
		if(aktivny)
			snd.pitch = Mathf.Lerp(.9f, 1.1f, normalizovana_rychlost);
		else
			snd.pitch = .4f;
	}

	void nastav_rychlost_trucku()
	{
		// Only the front wheel is driven, at 7 * 0.6 = 4.2 units per second in direction smer; its
		// vertical velocity is kept.
		koleso.velocity = new Vector2(7 * koef * smer, koleso.velocity.y);

		if(karo_rb.position.x > rex.position.x)
			if(pasazier.localScale.x > 0)
				LeanTween.scaleX(pasazier.gameObject, -1, 0);
		if(karo_rb.position.x < rex.position.x)
			if(pasazier.localScale.x < 0)
				LeanTween.scaleX(pasazier.gameObject, 1, 0);

		if(karo_rb.position.x > rex.position.x + 20 && smer == 1)
		{
			smer = -1;
			LeanTween.scaleX(pasazier.gameObject, -1, 0);
		}
	
		if(karo_rb.position.x < rex.position.x - 20 && smer == -1)
		{
			smer = 1;
		}

	}
}
