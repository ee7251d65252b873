/*
 * Trigger on the bulldozer body that decides who takes damage when the trex touches it: a trex
 * playing the falling animation hurts the bulldozer, otherwise the trex loses health. Components
 * are found by fixed parent depth, so this object must sit two levels under the body and three
 * under the vehicle root. It shares the ochromeny flag with bulldozer_skript and sets it for half
 * a second after each hit, so contacts during that time do nothing.
 */
using UnityEngine;

public class bulldozer_detektor : MonoBehaviour {

	GameObject rex;
	dino_controller dc;
	auto_skript auto_skript;
	bulldozer_skript bulldozer_skript;
	Rigidbody2D karo;
	bool bulldozer_zastaveny_na_koci;

	public float bulldozer_ubytok_zivota = 10;
	public float rex_ubytok_zivota = 20;

	// Use this for initialization
	void Start () {
		rex = GameObject.Find("trex").gameObject;
		dc = rex.GetComponent<dino_controller>();

		auto_skript = transform.parent.parent.parent.GetComponent<auto_skript>();
		bulldozer_skript = transform.parent.parent.parent.GetComponent<bulldozer_skript>();
		karo = transform.parent.parent.GetComponent<Rigidbody2D>();
	}
	
	void FixedUpdate () {
		// After the trex dies, the bulldozer is stunned and slowed while within 2 units of it, and
		// released when farther away.
		if (dc.zivot <= 0){
			if (Mathf.Abs(karo.transform.position.x - rex.transform.position.x) < 2){
				bulldozer_zastaveny_na_koci = true;
				bulldozer_skript.ochromeny = true;
				karo.velocity *= 0.9f;
			} else {
				bulldozer_skript.ochromeny = false;
			}
		}
	}

	void OnTriggerEnter2D (Collider2D other) {
		if (other.gameObject.name == "trex" && !bulldozer_skript.ochromeny){
			if (dc.anim_isplaying("dino_falling") && !bulldozer_skript.ochromeny) {
				print("uberam zivot bulldozeru");
				//dino spadol na queru
				auto_skript.zivot -= bulldozer_ubytok_zivota;
				// At zero health the tracks are blackened, moved under the bordel object, and some
				// joints are randomly removed so the treads come apart.
				if (auto_skript.zivot <= 0){
					dc.predmet_na_kukanie_po_well_done = karo.transform.Find("vrak").gameObject;

					Transform pasy = auto_skript.transform.Find("pasy");
					LeanTween.color(pasy.gameObject, Color.black, 0);
					pasy.parent = GameObject.Find("bordel").transform;

					foreach (Transform pas in pasy){
						if(pas.GetComponent<Joint2D>() != null){
							//odrezem nahodne cast pasa
							if (_moje.random_range(1,3)==1){
								Destroy(pas.GetComponent<Joint2D>());
							}
						}
					}
				}
				bulldozer_skript.ochromeny = true;
				LeanTween.delayedCall(0.5f, ()=>{
					bulldozer_skript.ochromeny = false;
					// The this!=null check skips the collider refresh if this component was
					// destroyed during the delay.
					if(this!=null) _moje.refresni_collider(GetComponent<Collider2D>());
				});

				// Reverses horizontal velocity and zeroes vertical to bounce the bulldozer back,
				// then pushes down at the trex position.
				karo.velocity =  new Vector2(karo.velocity.x*-1, 0);

				karo.AddForceAtPosition(Vector2.up*-1000, rex.transform.position);

				_moje.blikni(karo.gameObject, 1);

				_moje.vytvor_objekt("crepiny_auto", rex.transform.position - Vector3.up*1.2f, 0);

				Camera.main.GetComponent<_game>().pridaj_score(500,rex.transform.position - Vector3.up*1.2f, true);
			} else if (dc!=null)  {
				//dino dostal dole cvakanec karosy
				dc.zivot -= rex_ubytok_zivota;
				dc.rex_bolest();
			}
		}
	}
}
