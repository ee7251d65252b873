/*
 * Aims and fires a minigun on the object named trex. LateUpdate turns the hlaven barrel toward
 * kukatko, or toward the oko transform when zivot is at or below zero or when a ceiling is set and
 * kukatko is high above. Update decides whether to run nastav_strielanie. Holding the fire input
 * spins the gun up for 0.9 s with a start sound, then switches to a looping sound and sets
 * strielanie. While strielanie is set, the gun fires from its three muzzles in turn and saves the
 * lowered ammo count. Start must run first, because it finds all the child and scene objects by
 * name.
 */
using UnityEngine;

public class minigun_skript : MonoBehaviour
{
	private Transform hlaven;
	private Transform ustie1;
	private Transform ustie2;
	private Transform ustie3;
	private Transform muzzle;
	private Transform kukatko;

	// Use this for initialization
	void Start ()
	{
		hlaven = transform.Find("hlaven");
		muzzle=hlaven.Find("muzzle");
		// The muzzle flash starts hidden with its animation script off. nastav_strielanie turns
		// both on only while strielanie is true.
		muzzle.GetComponent<SpriteRenderer>().enabled=false;
		muzzle.GetComponent<muzzle_skript>().enabled=false;
		ustie1 = hlaven.Find("ustie1");
		ustie2 = hlaven.Find("ustie2");
		ustie3 = hlaven.Find("ustie3");
		kukatko=GameObject.Find("kukatko").transform;

		dino_controller = GameObject.Find("trex").GetComponent<dino_controller>();
		trex_rb=GameObject.Find("trex").GetComponent<Rigidbody2D>();
		strely_skript = GameObject.Find("strely").GetComponent<vytvor_strely_skript>();
		ps = GameObject.Find("trex/gramec").GetComponent<PlaySound>();
		// kukatko2 is the target LateUpdate actually aims at. It starts as kukatko and is chosen
		// again every LateUpdate.
		kukatko2=kukatko;
		_ovladanie=GameObject.Find("Canvas/ovladanie").GetComponent<_ovladanie>();
	}

	void Update()
	{
		if(dino_controller.strielanie_zakazane()) return;

		// While something is at the mouth and the mouth has been open under 0.4 s, firing logic is
		// skipped. This applies only if a burst has not already started, so an ongoing burst keeps
		// going.
		if(dino_controller.nieco_pri_hube()&&!strielanie&&dino_controller.trvanie_otvorenia_huby<0.4f) return;
		
		nastav_strielanie();
	}

	float beta;
	float beta2;
	bool facing_right;
	
	dino_controller dino_controller;
	vytvor_strely_skript strely_skript;
	float cas_vystrelu=0f;
	bool strielanie=false;
	float kadencia=0.05f;
	float trvanie_roztocenia=0f;
	PlaySound ps; 

	Rigidbody2D trex_rb;

	Transform kukatko2;
	_ovladanie _ovladanie;

	void LateUpdate()
	{
		// The aim switches to oko when strop_y is nonzero and kukatko is more than 3 units above
		// the trex body, or when zivot is at or below zero.
		if(dino_controller.zivot <= 0 || (dino_controller.strop_y!=0&&kukatko.position.y>trex_rb.transform.position.y+3f)){
			kukatko2 = dino_controller.oko.transform;
		}
		else
		{
			kukatko2=kukatko;
		}

		beta=Mathf.Atan2(kukatko2.position.y-hlaven.position.y,kukatko2.position.x-hlaven.position.x);
		beta*=Mathf.Rad2Deg;
		
		facing_right = dino_controller.facing_right;
		
		// When not facing right, 180 degrees is added. For example, an aim straight left gives
		// beta 180, which becomes 360, the same as no rotation.
		if(!facing_right) beta+=180f;

		hlaven.rotation  = Quaternion.Euler(0,0,beta);
	}

	
		/// <summary>
		/// cislo_ustia steps through 1, 2, 3 to pick which muzzle fires next.
		/// </summary>
		int cislo_ustia=1;
		void nastav_strielanie()
		{
			if(dino_controller.zbran_rex!="minigun") return;

				float cas_roztocenia=0.9f;
			if(_ovladanie.btn02_down && !dino_controller.faza_nabijania && !_game.well_done_vybehlo && !_game.failed_vybehlo)
			{
				// The start sound plays only on the first frame of spin-up, while
				// trvanie_roztocenia is still exactly zero.
				if(trvanie_roztocenia==0f) ps.zahraj_shot_nanovo("minigun_start");

				// After about 0.9 s of holding (roughly 54 frames at 60 fps), firing begins. The
				// strielanie check keeps the loop sound from restarting on every later frame.
				if(trvanie_roztocenia>cas_roztocenia && !strielanie)
				{
					strielanie=true;
					ps.zahraj("minigun_loop");
					ps.zastav("minigun_start");
				}
				
				GetComponent<Animator>().enabled=true;
				trvanie_roztocenia+=Time.deltaTime;

			}
			else
			{
				// The stop sound plays only if the gun had been spinning. Setting
				// trvanie_roztocenia to zero below keeps the sound from repeating on later frames.
				if(trvanie_roztocenia>0) 
				{
					ps.zahraj_shot_nanovo("minigun_stop");
					ps.zastav("minigun_loop");
				}

				GetComponent<Animator>().enabled=false;
				trvanie_roztocenia=0f;
				strielanie=false;
			}
		
			if(dino_controller.zbran_rex != "minigun") strielanie=false;

			if(strielanie)
			{
				// Time builds up only while firing. At 60 fps (deltaTime about 0.0167), the strict
				// greater-than against kadencia 0.05 passes on about every fourth frame.
				cas_vystrelu += Time.deltaTime;
				muzzle.GetComponent<SpriteRenderer>().enabled=true;
				muzzle.GetComponent<muzzle_skript>().enabled=true;
			}
			else
			{
				cas_vystrelu=0;
				muzzle.GetComponent<SpriteRenderer>().enabled=false;
				muzzle.GetComponent<muzzle_skript>().enabled=false;
			}

			if(cas_vystrelu>kadencia)
			{
				// The timer is set back to zero instead of having kadencia subtracted. So at most
				// one shot happens per frame, and any leftover time is dropped.
				cas_vystrelu=0;
				
				Transform ustie=ustie1;
				if(cislo_ustia==2) ustie=ustie2;
				if(cislo_ustia==3) ustie=ustie3;

				strely_skript.vypusti_strelu(ustie.gameObject,11,true,trex_rb.velocity,1f);
				dino_controller.pocet_striel_minigun--;
				dino_controller.zapis_pocet_striel("minigun", dino_controller.pocet_striel_minigun);
				// At zero ammo, this frame plays the stop sound, ends the loop sound and hides the
				// flash.
				if(dino_controller.pocet_striel_minigun<=0)
				{
					ps.zahraj_shot_nanovo("minigun_stop");
					ps.zastav("minigun_loop");
					muzzle.GetComponent<SpriteRenderer>().enabled=false;
					muzzle.GetComponent<muzzle_skript>().enabled=false;
				}
				cislo_ustia++;
				if(cislo_ustia>3) cislo_ustia=1;
			}
		}
	
}
