/*
 * Counts trex_coll-layer colliders inside its trigger. On each enter or exit while trex has
 * health, it swaps between two sound objects and starts or stops blood particles, and each entry
 * costs one health point. While touched, FixedUpdate shakes via _moje.zatras every step and
 * refreshes the collider every 0.6 s. When its grandparent is named bordel, it counts as thrown:
 * sound zvuk1 fades out once, the blood stops, and trigger handling is skipped until it leaves
 * bordel.
 */
using UnityEngine;

public class motorovka_skript : MonoBehaviour
{
	public int pocet_dotykov=0;
	GameObject trex;
	dino_controller dc;
	ParticleSystem blood;

	GameObject motorovka_zvuk1;
	GameObject motorovka_zvuk2;


	float casovac_original;
	float casovac=0.6f;
	void Start ()
	{
		// casovac_original keeps the 0.6 s interval, so the countdown can restart from it.
		casovac_original=casovac;

		trex=GameObject.Find("trex");
		dc = trex.GetComponent<dino_controller>();
		blood = transform.Find("blood").GetComponent<ParticleSystem>();

		motorovka_zvuk1=transform.Find("motorovka_zvuk1").gameObject;
		motorovka_zvuk1.SetActive(true);
		motorovka_zvuk2=transform.Find("motorovka_zvuk2").gameObject;
		motorovka_zvuk2.SetActive(false);

	}

	

	void refresni_kolajder_motorovka()
	{
		if(GetComponent<Collider2D>()!=null)
		_moje.refresni_collider(GetComponent<Collider2D>());
	}

	bool motorovka_odhodena=false;
	bool motorovka_vypnuta=false;

	void FixedUpdate ()
	{
		
		if(pocet_dotykov>0&&dc.zivot>0)
		if(!motorovka_odhodena)
		{
			_moje.zatras(1);

		}

		if(pocet_dotykov>0&&dc.zivot>0)
		if(!motorovka_odhodena)
		{
			// The countdown moves only while touched and while trex is alive.
			casovac-=Time.deltaTime;
			if(casovac<0)
			{
				casovac=casovac_original;
				refresni_kolajder_motorovka();
			}
		}

		// Both a parent and a grandparent must exist here.
		if(transform.parent.parent.name=="bordel")
		{
			motorovka_zvuk2.SetActive(false);
			motorovka_zvuk1.SetActive(true);

			if(!motorovka_vypnuta)
			vypni_motorovku();

			blood.Stop();
			motorovka_odhodena=true;
		}
		else
		{
			// Leaving bordel clears both flags and restores full volume, so a later throw will
			// fade again.
			motorovka_vypnuta=false;
			motorovka_odhodena=false;
			
			motorovka_zvuk1.GetComponent<AudioSource>().volume=1f;
		}
		
	}

	void vypni_motorovku()
	{
		motorovka_vypnuta=true;
		LeanTween.value(1f,0f,3f).setOnUpdate(
			(float val)=>
			{
				// The null check covers the sound object being destroyed before the 3-second fade
				// ends.
				if(motorovka_zvuk1!=null)
				motorovka_zvuk1.GetComponent<AudioSource>().volume=val;
			}
		);
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.layer==LayerMask.NameToLayer("trex_coll"))
		{
			// A count is used instead of a bool so that several overlapping trex colliders are all
			// tracked. Blood stops only when the last one leaves.
			pocet_dotykov++;
			vyhodnot_rezanie();
		}
	}

	void OnTriggerExit2D(Collider2D other)
	{
		if(other.gameObject.layer==LayerMask.NameToLayer("trex_coll"))
		{
			pocet_dotykov--;
			vyhodnot_rezanie();
		}
	}

	void vyhodnot_rezanie()
	{
		if(dc==null)
		return;
		if(motorovka_odhodena)
		return;

		if(dc.zivot>0)
		{
			if(pocet_dotykov>0)
			{
				motorovka_zvuk1.SetActive(false);
				motorovka_zvuk2.SetActive(true);

				if(blood!=null)

				blood.Play();
				if(dc!=null)
				{
					// One health point is lost per trigger entry, not per frame.
					dc.zivot--;
					dc.rex_bolest();
				}
			}

			if(pocet_dotykov<=0)
			{
				motorovka_zvuk2.SetActive(false);				
				motorovka_zvuk1.SetActive(true);

				blood.Stop();
			}
		}

		// Whenever health is at or below zero, the result is zvuk1 active and the blood stopped.
		if(dc.zivot<=0f)
		{
			motorovka_zvuk2.SetActive(false);
			motorovka_zvuk1.SetActive(true);

			blood.Stop();
		}
		
	}
	
}
