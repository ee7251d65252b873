/*
 * Turret that, while the trex is alive and the turret is on screen, aims its barrel at the trex
 * head marker and once per second rolls whether to fire a burst. With pouzi_hranice set, it
 * neither aims nor fires when the marker is on the far side of its base, judged by the sign of its
 * y scale, and its angle is clamped to its own side. Bursts are scheduled with delayed calls; each
 * shot fires the projectile chosen by typ_strely and briefly shows the muzzle sprite.
 */
using UnityEngine;
public class delo01_skript : MonoBehaviour {
	public bool pouzi_hranice;
	[Tooltip("0 = nebude strrielat nikdy ; 100 = bude strielat stale")]
	public int pravdepodobnost_strielania_perc = 50;
	float interval_strielania = 1;
	GameObject rex;
	Transform mieritko;
	bool facing_right;
	float interval_strielania_zaloha;
	[Tooltip("1 az 3")]
	public float typ_strely = 1;
	vytvor_strely_skript strely_skript;
	PlaySound ps;
	GameObject ustie;
	SpriteRenderer muzzle;
	int id;
	bool striela_davku;
	// Use this for initialization
	void Start () {
		rex = GameObject.Find("trex").gameObject;
		mieritko = rex.transform.Find("trex_anim/hips/spine/neck/head/mieritko").transform;
		interval_strielania_zaloha = interval_strielania;
		strely_skript = GameObject.Find("strely").GetComponent<vytvor_strely_skript>();
		ps = transform.Find("gramec").GetComponent<PlaySound>();
		ustie = transform.Find("hlaven01/ustie").gameObject;
		muzzle = ustie.transform.Find("muzzle").GetComponent<SpriteRenderer>();
		muzzle.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		//pozri ci rex nie je mrtvy
		if (rex.GetComponent<dino_controller>().zivot <= 0){
			return;
		}

		//pozri ci je mimo visibility
		if (!_moje.on_screen(transform, 0)){
			return;
		}

		//ak je nastavene pouzi hranice, neotaca sa ked je hlaven stupa smeru
		if (pouzi_hranice){
			// An upright turret (positive y scale) ignores a marker below it; a flipped one
			// ignores a marker above it.
			if (transform.lossyScale.y > 0){
				if (mieritko.position.y < transform.position.y){
					return;
				}
			}
			
			if (transform.lossyScale.y < 0){
				if (mieritko.position.y > transform.position.y){
					return;
				}
			}			
		}
		mierenie();
		interval_strielania -= Time.deltaTime;
		if (interval_strielania <= 0){
			interval_strielania = interval_strielania_zaloha;
			strielanie();
		}
	}

	void strielanie(){
		if (_game.well_done_vybehlo || _game.failed_vybehlo) return;
		
		// A roll below the percentage fires a burst of 4 shots plus a random extra count.
		float nahodne = _moje.random_range(0, 100);
		if (nahodne < pravdepodobnost_strielania_perc){
			vypusti_davku(4+_moje.random_range(0, 4), 0.15f);
			
		}

	}

	void mierenie(){
		facing_right = true;
		if (transform.lossyScale.x < 0){
			facing_right = false;
		}

		// Aiming is skipped when the marker is within 0.2 units, where the angle would swing
		// wildly.
		if (Vector2.Distance(mieritko.position, transform.position) < 0.2f) return;

		float rotate = Mathf.Atan2(mieritko.position.y - transform.position.y, mieritko.position.x - transform.position.x) * 180 / Mathf.PI;

		// A mirrored turret has its local axis reversed, so 180 is added before folding into
		// -180..180.
		if(!facing_right){
				rotate += 180;
			}

		if (rotate > 180) rotate-=360;
		if (rotate < -180) rotate += 360;

		if (pouzi_hranice){
			// Upright: angles between 0 and -90 clamp to 0, and below -90 to 180, so the barrel
			// stays at or above horizontal; the flipped case mirrors this.
			if (transform.lossyScale.y > 0){
				if (rotate < 0 && rotate > -90){
					rotate = 0;
				}

				if (rotate < -90){
					rotate = 180;
				}
			}
			
			if (transform.lossyScale.y < 0){
				if (rotate > 0 && rotate < 90){
					rotate = 0;
				}

				if (rotate > 90){
					rotate = -180;
				}
			}
		}

		transform.rotation = Quaternion.Euler(0, 0, rotate);

	}

	void vypusti_davku(int pocet_nabojov, float kadencia){
		if (striela_davku){
			return;
		}
		
		striela_davku = true;
		for (int i = 0; i < pocet_nabojov; i++){
			// Shot i fires after i*kadencia seconds; for example, 5 rounds at 0.15 fire at 0,
			// 0.15, 0.3, 0.45 and 0.6.
			LeanTween.delayedCall(i*kadencia, ()=>{
				if(this!=null && _moje.on_screen(transform, 0.5f)){
					if (typ_strely == 1){
						strely_skript.vypusti_strelu(ustie, 1, false, Vector2.zero, 0.3f);
						ps.zahraj_shot("vystrel06");
					}

					if (typ_strely == 2){
						strely_skript.vypusti_strelu(ustie, 2, false, Vector2.zero, 0.3f);
						ps.zahraj_shot("vystrel04");
					}

					if (typ_strely == 3){
						strely_skript.vypusti_strelu(ustie, 3, false, Vector2.zero, 0.3f);
						ps.zahraj_shot("vystrel02");
					}

					if (typ_strely == 4){
						strely_skript.vypusti_strelu(ustie, 12, false, Vector2.zero, 0.3f);
						ps.zahraj_shot("strela_laser01");
					}

					// Cancelling the pending hide keeps an earlier shot's timer from cutting this
					// flash short.
					LeanTween.cancel(id);
					muzzle.enabled = true;
					id = LeanTween.delayedCall(0.05f, ()=>{
						if(this!=null){
							muzzle.enabled = false;
						}
					}).id;
				}
			});
		}
		// striela_davku clears after pocet_nabojov*kadencia seconds, so a new burst can't start
		// until the current one has had time to finish.
		LeanTween.delayedCall(pocet_nabojov*kadencia, ()=>{
			striela_davku = false;
		});
	}
}
