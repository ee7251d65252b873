/*
 * Aims and fires the trex's rocket launcher. LateUpdate turns the barrel toward the kukatko
 * crosshair, or toward the trex's eye after death or when the crosshair is high above the trex.
 * Update decides whether shooting is allowed and fires when the button is released, at most once
 * per second. Each shot spawns a rocket through vytvor_strely_skript, plays sounds and particles,
 * lowers and saves the rocket count, and refreshes the rocketbar. After the last rocket, the
 * weapon is dropped a second later and the bar slides away.
 */
using UnityEngine;
using UnityEngine.UI;

public class rocketgun_skript : MonoBehaviour {
	Transform hlaven; 
	Transform ustie1;
	Transform muzzle;
	Transform kukatko;
	float beta;
	bool facing_right;
	dino_controller dino_controller;
	vytvor_strely_skript strely_skript;
	bool strielanie;
	Rigidbody2D trex_rb;
	PlaySound ps;
	Transform buch;
	float cas_posledneho_vystrelenia = 0;
	GameObject rocketbar;
	Transform kukatko2;
	_ovladanie _ovladanie;
	bool btn02_down_zaloha;

	// Use this for initialization
	void Start () {
		hlaven = transform.Find("hlaven");
		muzzle = hlaven.Find("muzzle");
		muzzle.GetComponent<SpriteRenderer>().enabled = false;
		ustie1 = hlaven.Find("ustie1");
		kukatko = GameObject.Find("kukatko").transform;
		kukatko2 = kukatko;
		dino_controller = GameObject.Find("trex").GetComponent<dino_controller>();
		trex_rb = GameObject.Find("trex").GetComponent<Rigidbody2D>();
		strely_skript = GameObject.Find("strely").GetComponent<vytvor_strely_skript>();
		ps = GameObject.Find("trex/gramec").GetComponent<PlaySound>();
		buch = hlaven.Find("buch");
		rocketbar = GameObject.Find("Canvas/scalovacka/rocketbar");	
		_ovladanie = GameObject.Find("Canvas/ovladanie").GetComponent<_ovladanie>();
	}
	
	void Update () {		
		
		// The previous-frame button state stays current even while shooting is forbidden, so a
		// press held during the block does not count as a fresh release once shooting is allowed
		// again.
		if (dino_controller.strielanie_zakazane()){ btn02_down_zaloha = _ovladanie.btn02_down; return; }
		
		// This waits while something is at the mouth and the mouth has been open for less than 0.4
		// s, unless firing is already enabled.
		if (dino_controller.nieco_pri_hube() && !strielanie && dino_controller.trvanie_otvorenia_huby<0.4f ){ return; }
		

		nastav_strielanie();
		
		btn02_down_zaloha = _ovladanie.btn02_down;
	}	



	void LateUpdate () {

		
		//mieri na oci po smrti alebo kym je trex menej ako 3 bunky nad ostatnymi. este mohol mierit na oci, ale pomerne rozpitvane vedia byt.
		if ( dino_controller.zivot <= 0 || dino_controller.strop_y != 0 && ( kukatko.position.y > trex_rb.transform.position.y + 3 ) ){
			kukatko2 = dino_controller.oko.transform;
		}else{
			kukatko2 = kukatko;
		}
		
		
		//ukazovac na kukatko - normalne
		beta = Mathf.Atan2(kukatko2.position.y - hlaven.position.y, kukatko2.position.x - hlaven.position.x);
		beta *= 180 / Mathf.PI;
		facing_right = dino_controller.facing_right;
		
		//rotuj dochava, ak je sprava
		if (!facing_right){ beta += 180; }			
		
		//ukazovac normaly
		hlaven.rotation=Quaternion.Euler(0, 0, beta);	
		
		

		//po smrti / konci hry mier na oko
		if ( dino_controller.zivot <= 0){ 
			// Replacing kukatko itself keeps the barrel on the eye in later frames as well.
			kukatko = dino_controller.oko.transform;
		}
		
	}

	
	void nastav_strielanie(){
		
		if (dino_controller.pocet_rakiet <= 0){ return; }
		
		if (!dino_controller.faza_nabijania && !_game.well_done_vybehlo && !_game.failed_vybehlo   ){
			strielanie = true;
		}else{
			strielanie = false;
		}
				
		if (dino_controller.zbran_rex != "rocketgun"){
			strielanie = false;
		}

		
		//strielaj po pusteni tlacidla - najviac raz za sekundu
		if ( !_ovladanie.btn02_down && btn02_down_zaloha && strielanie ) {		
			
			if (Time.time > cas_posledneho_vystrelenia + 1 ){
			
				cas_posledneho_vystrelenia = Time.time;
				
				// Cancels any running muzzle tween, then fades alpha to 0 over 0.1 s, hides the
				// sprite and restores alpha to 1 for the next flash.
				LeanTween.cancel(muzzle.gameObject);
				LeanTween.alpha(muzzle.gameObject, 0, 0.1f).setOnComplete(() => {
					muzzle.GetComponent<SpriteRenderer>().enabled = false;	
					LeanTween.alpha(muzzle.gameObject, 1, 0);				
				});
	
				strely_skript.vypusti_raketu(ustie1.gameObject, 1, true, trex_rb.velocity, true);
				ps.zahraj_shot("vystrel08");
				ps.zahraj_shot("buch");
				buch.GetComponent<ParticleSystem>().Play();	
				dino_controller.pocet_rakiet = dino_controller.pocet_rakiet - 1;
				dino_controller.zapis_pocet_striel("rocketgun", dino_controller.pocet_rakiet);
				rocketbar.GetComponent<pocetbar_skript>().pocet = dino_controller.pocet_rakiet;
				rocketbar.GetComponent<pocetbar_skript>().nastav_polozky();
				
				//batatko - raketa na zbrani
				if (dino_controller.pocet_rakiet >= 1){
					hlaven.Find("hlaven2/raketa_anim").gameObject.SetActive(true);
					hlaven.GetComponent<Animator>().Play("raketa_anim");
				}else{
					//ked bude 0, odpadni
					hlaven.Find("hlaven2/raketa_anim").gameObject.SetActive(false);
					ps.zahraj_shot("minigun_stop2");
					// After a one-second delay, the empty gun is dropped, the weapon is set to
					// none, its item is removed, the weapon bars and trex weapon are refreshed,
					// and the rocketbar is moved off to y 100.
					LeanTween.delayedCall(1, () => { 		
						dino_controller.odpadni_zbran("rocketgun");
						dino_controller.zbran_rex = "none";
						dino_controller.vymaz_polozku_podla_substring("rocketgun");		
						dino_controller.nastav_weapon_bary();
						dino_controller.nastav_zbran_rex();	
						
						LeanTween.moveY(rocketbar.GetComponent<RectTransform>(), 100, 1);		
						
					});
				}
		
			}
		}	
		
	}

}
