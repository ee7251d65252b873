/*
 * Level goal trigger: when the trex enters, it checks whether the eat or destroy quota is met and
 * calls well done, otherwise it shows a go-back message. The quota is the level's own count when
 * that is nonzero, else the global static target. FixedUpdate tracks whether a panko is in the
 * mouth, so that it counts toward the eaten total.
 */
using UnityEngine;

public class ciel_skript : MonoBehaviour {

	_game _game;
	Transform trex;
	dino_controller dc;
	int pocet_pankov_v_hube;
	bool moznost_ukazania_go_back = true;

	const string zvuk_go_back = "svih3";
	// Use this for initialization
	void Start () {
		_game = Camera.main.GetComponent<_game>();	
		trex = GameObject.Find("trex").transform;
		dc = trex.GetComponent<dino_controller>();
	}

	void FixedUpdate () {
		//ak si po ukazani go back vzdialeny dost daleko, mozno sa mi to ukaze znovu
		if(Mathf.Abs(transform.position.x - trex.position.x) > 15){
			moznost_ukazania_go_back = true;
		}

		if(dc.anim_huba_isplaying("huba_panko")){
			pocet_pankov_v_hube = 1;
		} else {
			pocet_pankov_v_hube = 0;
		}
	}

	void OnTriggerEnter2D (Collider2D other) {
		if (other.name == "trex"){
			//koniec levelu

			//level eaten
			if (_game.level_eaten){
				//pozri ci zjedol potrebne mnozstvo

				if (_game.vlastne_to_eat == 0 && global::_game.pocet_eaten + pocet_pankov_v_hube >= global::_game.to_eat || (_game.vlastne_to_eat != 0 && global::_game.pocet_eaten + pocet_pankov_v_hube >= _game.vlastne_to_eat)){
					// Example: with vlastne_to_eat 0, pocet_eaten 4, to_eat 5 and a panko in the
					// mouth, 4+1 >= 5 passes.
					_game.zavolaj_well_done();			
				} else {
					if (moznost_ukazania_go_back){
						_game.ukaz_textbox("go back and\neat them all!", false, true, zvuk_go_back);
						moznost_ukazania_go_back = false;
					}
				}
				// A panko held in the mouth is swallowed at the goal whether or not the quota was
				// met.
				if (pocet_pankov_v_hube == 1){
					dc.prehltni_panka();
				}
			}

			//level destroyed
			if (_game.level_destroyed){
		
				//pozri ci zdeechtal potrebne mnozstvo
				if (_game.vlastne_to_destroy == 0 && global::_game.pocet_destroyed >= global::_game.to_destroy || (_game.vlastne_to_destroy != 0 && global::_game.pocet_destroyed >= _game.vlastne_to_destroy)){
					_game.zavolaj_well_done();			
				} else {
					if (moznost_ukazania_go_back){
						_game.ukaz_textbox("go back and\ndestroy them all!", false, true, zvuk_go_back);
						moznost_ukazania_go_back = false;
					}
				}
			}
		}
	}
}
