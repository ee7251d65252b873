/*
 * Drives a cable car that starts once it is less than 9 units ahead of the trex on x, then drives
 * its front wheel to the right. It fails the level with the reason cable car escaped when it
 * passes border_right, unless the level has already failed. Its vrak child is stored in
 * dino_controller.predmet_na_kukanie_po_well_done.
 */
using UnityEngine;

public class lanovka_skript : MonoBehaviour
{
	Transform rex;
	bool aktivny;
	AudioSource snd;
	Rigidbody2D karo_rb, koleso;
	float vzd;
	float aktivacna_vzd = 9;
	float rychlost = 5;
	float koef = .6f;
	float border_right_x;
	Transform hranica_plnej_rychlosti_tahaca;

	void Start() 
	{
		rex = GameObject.Find("trex").transform;
		snd = transform.Find("karoseria/snd").GetComponent<AudioSource>();
		karo_rb = transform.Find("karoseria").GetComponent<Rigidbody2D>();
		koleso = transform.Find("koleso_predne").GetComponent<Rigidbody2D>();
		hranica_plnej_rychlosti_tahaca = GameObject.Find("hranica_plnej_rychlosti_tahaca").transform;
		rex.GetComponent<dino_controller>().predmet_na_kukanie_po_well_done = transform.Find("karoseria/vrak").gameObject;
		border_right_x = GameObject.Find("border_right").transform.position.x;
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
				// Rotation stays frozen for the first second after starting, then the delayed call
				// releases it.
				karo_rb.constraints = RigidbodyConstraints2D.FreezeRotation;
				LeanTween.delayedCall(1, () =>
				{
					karo_rb.constraints = RigidbodyConstraints2D.None;
				});
			}
		}

		if(aktivny)
			nastav_rychlost_trucku();

		float pitch = Mathf.InverseLerp(0, 10, karo_rb.velocity.magnitude);
		if(aktivny)
			snd.pitch = Mathf.Lerp(.9f, 1.1f, pitch);
		else
			snd.pitch = .4f;

		if(!_game.failed_vybehlo)
		{
			if(karo_rb.transform.position.x > border_right_x)
				Camera.main.GetComponent<_game>().failed_prid("cable car escaped");
		}
	}

	void nastav_rychlost_trucku()
	{
		// Past the hranica_plnej_rychlosti_tahaca marker the wheel runs at 10 * 0.6 = 6; before
		// it, at 7 * 0.6 = 4.2.
		if(karo_rb.transform.position.x > hranica_plnej_rychlosti_tahaca.position.x)
			koleso.velocity = new Vector2(10 * koef, koleso.velocity.y);
		else
			koleso.velocity = new Vector2(7 * koef, koleso.velocity.y);
	}
}
