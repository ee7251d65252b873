/*
 * Runs one pooled projectile. Start caches its child effects and the trex, and stores the spawn
 * position that each recycle returns to. FixedUpdate drives the body while v_pohybe is true.
 * OnTriggerEnter2D picks a case from the collider's name, tag, layer or rigidbody and plays dust,
 * sparks, blood or fire. Damage goes through vyhodnot_trafenie, deaktivuj_podstrely hides the
 * sub-shot, and a delayed presun_na_zac deactivates the object. Every case first needs v_pohybe
 * and sets it to false, so each later check in the same call, and every later trigger, is skipped
 * until the projectile is moving again.
 */
using UnityEngine;
using System.Collections.Generic;


public class strela_skript : MonoBehaviour
{


	[HideInInspector]
	public float rychlost;
	[HideInInspector]
	public GameObject hlaven;
	[HideInInspector]
	public float sila_strely_original = 20f;
	[HideInInspector]
	public float sila_strely = 20f;
	[HideInInspector]
	public int typ_strely;
	/// <summary>
	/// Cached once in Start; Start runs once per object, so these stay valid across every reuse
	/// from the pool.
	/// </summary>
	private Rigidbody2D rb;
	/// <summary>
	/// Taken in Start, so every recycle puts the object back at its first spawn position, not at
	/// the barrel it was last fired from.
	/// </summary>
	private Vector3 povodna_poloha;
	private PlaySound ps;
	private GameObject prach;
	private GameObject iskra;
	private GameObject ziara;
	private GameObject blood;
	private ParticleSystem prach_par;
	private ParticleSystem iskra_par;
	private ParticleSystem blood_par;
	[HideInInspector]
	public bool v_pohybe = true;
	private Collider2D strela_kol;
	[HideInInspector]
	public GameObject aktualna_podstrela;
	/// <summary>
	/// True for the player's shots, which hit people, vehicles and wood; false for shots that hurt
	/// the trex through the trex_coll branch.
	/// </summary>
	[HideInInspector]
	public bool moja_strela = true;
	GameObject trex;
	GameObject huba;
	[HideInInspector]
	public Vector2 pridavok_rychlosti;
	ParticleSystem fire_par;
	dino_controller dc;
	/// <summary>
	/// A running shot index; only the vrak check reads it, through its remainder modulo 3.
	/// </summary>
	[HideInInspector]
	public int poradove_cislo_strely;
	// Use this for initialization
	void Start ()
	{
		

		// Every lookup here assumes these children and the scene object "trex" exist; a missing
		// one throws on the Find result.
		rb = transform.GetComponent<Rigidbody2D>();
		povodna_poloha = transform.position;
		ps = transform.Find ("gramec").GetComponent<PlaySound> ();
		prach = transform.Find ("prach_sud").gameObject;
		iskra = transform.Find ("iskra").gameObject;
		ziara = iskra.transform.Find ("ziara").gameObject;
		blood = transform.Find ("blood").gameObject;
		prach_par = prach.GetComponent<ParticleSystem> ();
		iskra_par = iskra.GetComponent<ParticleSystem> ();
		blood_par = blood.GetComponent<ParticleSystem> ();
		strela_kol = transform.GetComponent<Collider2D> ();
		trex = GameObject.Find ("trex");
		dc = trex.GetComponent<dino_controller> ();
		huba = trex.transform.Find ("trex_anim/hips/spine/neck/head/huba").gameObject;
		fire_par = transform.Find ("strela13").Find ("Fire").GetComponent<ParticleSystem> ();
	}

	void FixedUpdate ()
	{
		if (v_pohybe)
		{
			// The velocity is rewritten on every physics step, so gravity and contacts never bend
			// the path. For example, rychlost 30 along transform.right (1,0) plus
			// pridavok_rychlosti (2,0) gives (32,0).
			rb.velocity = transform.right * rychlost + (Vector3)pridavok_rychlosti;

			// aktualna_podstrela is public and not set here, so it must be assigned before the
			// first FixedUpdate or this line throws.
			aktualna_podstrela.GetComponent<SpriteRenderer> ().enabled = true;
		} else
		{
			// Holds a stopped shot in place while its hit effects play out during the recycle
			// delay.
			rb.velocity = Vector2.zero;
		}

		//na zaciatok aj ked sa strela postretne s predmetom, u ktoreho nenastane kolizia
		if (v_pohybe && !_moje.on_screen(transform, 5f))
		{
			// A moving shot more than the margin of 5 outside the screen is recycled at once, with
			// no delay and no effect.
			deaktivuj_podstrely ();
			presun_na_zac ();
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		//
		// KOLIZIA TOTO JE IVSTRELEK
		//
		if (moja_strela && v_pohybe && other.gameObject.name.IndexOf ("detektor") == -1)
		{
			// PANKO
			if (other.gameObject.name.IndexOf ("panko") == 0 || other.gameObject.name.IndexOf("_ragdoll")>-1)
			{
				//ak je to plamenovo, nemoze ziadna krv vytryskat, ale dolety na 3 sekundy
				if (typ_strely != 13) {
					// Blood uses the victim's x and the projectile's own y, so it appears at the
					// height where the shot struck.
					blood.transform.position = new Vector3(other.gameObject.transform.position.x, gameObject.transform.position.y - 0f, 0);
					blood_par.Play();
				} else {
					// For type 13, on a random roll, the fire particles are drawn in front of
					// people for 3 seconds and then return to the rex layer behind them.
					if (_moje.random_range (1, 3) == 1) {
						fire_par.GetComponent<Renderer>().sortingLayerName="panko_vpredu";
						fire_par.GetComponent<Renderer>().sortingOrder = 9999;
						LeanTween.delayedCall (3f, () => {
							fire_par.GetComponent<Renderer>().sortingLayerName="rex";
							fire_par.GetComponent<Renderer>().sortingOrder = -100;
						});
					}
				}

				// Clearing v_pohybe here stops every later branch of this call from firing on the
				// same hit.
				v_pohybe = false;
				gameObject.GetComponent<SpriteRenderer> ().enabled = false;
				vyhodnot_trafenie(other.gameObject);
				deaktivuj_podstrely ();

				// Type 13 recycles after 1 second and other types after 2, which leaves the
				// effects time to finish.
				if (typ_strely == 13) {
					LeanTween.delayedCall (1f, presun_na_zac);
				} else {
					LeanTween.delayedCall (2f, presun_na_zac);
				}

				// The collider may be a ragdoll part without panko_controller, hence the null
				// check.
				if(other.GetComponent<panko_controller>()!=null)
					other.GetComponent<panko_controller> ().aktivny = true;
			}
		}

		//
		// KOLIZIA TOTO JE BUMERANG
		//
		if (!moja_strela && v_pohybe && other.gameObject.layer==LayerMask.NameToLayer ("trex_coll"))
		{
			//rex zalety, krv mu vytryska
			if (blood != null)
			{
				// Resets the blood emitter to the projectile's own origin, since the player-shot
				// branch may have moved it elsewhere.
				blood.transform.localPosition = Vector3.zero;
				blood_par.Play ();
			}

			v_pohybe = false;
			aktualna_podstrela.GetComponent<SpriteRenderer> ().enabled = false;
			vyhodnot_trafenie (other.gameObject);
			deaktivuj_podstrely ();
			LeanTween.delayedCall (2f, presun_na_zac);

			// The trex is found again instead of using the cached reference from Start.
			trex = GameObject.Find ("trex");
			dc = trex.GetComponent<dino_controller> ();
			if (dc != null)
			{
				// The full sila_strely is taken from the trex's zivot with no resistance factor.
				// Once zivot reaches 0 or less, the ragdoll head gets a random sideways push
				// within ±300 and an upward push of 300.
				dc.zivot = dc.zivot - sila_strely;
				if (dc.zivot <= 0f)
				{
					dc.trex_ragdoll.Find ("head").GetComponent<Rigidbody2D>().AddForce(new Vector2(_moje.random_range(-300,300), 300));
				}
			}
		}

        //
        // KOLIZIA TOTO JE IVSTRELEK
        //
        // TRUCK ALEBO TANK ALEBO SUD
        //
        if (moja_strela && v_pohybe && other.attachedRigidbody != null)
        {
			// && binds tighter than ||, so a "vrak" body counts only for non-13 shots whose
			// poradove_cislo_strely is divisible by 3 (0, 3, 6 …). "karoseria" always counts, and
			// any name containing sud_plechovy counts too.
			if (//vsetky kolizie s tankom a s plechovym sudom
				other.attachedRigidbody.gameObject.name == "karoseria" 

				//plamen na vrak nepôsobí, iba raketa
				|| other.attachedRigidbody.gameObject.name == "vrak" && typ_strely != 13 && poradove_cislo_strely % 3 == 0

				|| (other.attachedRigidbody.gameObject.name.IndexOf("sud_plechovy") > -1)
                )
            {
				//ak je to plameňovka, tak nebudú žiadne iskry ani zvuk
				if (typ_strely != 13) {
					// The spark copies the target's sorting layer at order +5 and its glow at +4,
					// so both draw over the target and the spark draws over the glow.
					iskra.transform.position = gameObject.transform.position;
					iskra.GetComponent<Renderer> ().sortingLayerName = other.gameObject.GetComponent<Renderer> ().sortingLayerName;
					iskra.GetComponent<Renderer> ().sortingOrder = other.gameObject.GetComponent<Renderer> ().sortingOrder + 5;
					ziara.GetComponent<Renderer> ().sortingLayerName = other.gameObject.GetComponent<Renderer> ().sortingLayerName;
					ziara.GetComponent<Renderer> ().sortingOrder = other.gameObject.GetComponent<Renderer> ().sortingOrder + 4;
					iskra_par.Play ();
					zahraj_iskra ();
					// Pushes the hit body with 50 along the projectile's facing, applied at the
					// projectile's position.
					other.attachedRigidbody.AddForceAtPosition (transform.GetComponent<Rigidbody2D> ().transform.right * 50, rb.position);
				}

                v_pohybe = false;
                vyhodnot_trafenie(other.gameObject);
                deaktivuj_podstrely();
                // Sparks run for 2 seconds and are stopped before the recycle.
                LeanTween.delayedCall(2, () => { iskra_par.Stop(); presun_na_zac(); });
            }

        }

        //
        // KOLIZIA TOTO JE IVSTRELEK
        //
        // ZEM
        //
        if (v_pohybe && other.tag == "poda" && other.GetComponent<EdgeCollider2D>()==null)
        {

			if (typ_strely != 13) {
				if (prach != null) {
					prach.transform.position = gameObject.transform.position;
					prach_par.Play ();
					prach_par.GetComponent<Renderer> ().sortingLayerName = gameObject.GetComponent<Renderer> ().sortingLayerName;
					// Dust is sorted 10 above the projectile on the projectile's own layer.
					prach_par.GetComponent<Renderer> ().sortingOrder = gameObject.GetComponent<Renderer> ().sortingOrder + 10;
				}
				zahraj_buch ();
			} else {
				//plameni nech nevzkniknu na zemi
			}

            v_pohybe = false;

			gameObject.GetComponent<SpriteRenderer> ().enabled = false;
            deaktivuj_podstrely();

			if (typ_strely == 13) {
				LeanTween.delayedCall (1f, presun_na_zac);
			} else {
				LeanTween.delayedCall (2f, presun_na_zac);
			}

        }

        //
        // KOLIZIA TOTO JE IVSTRELEK
        //
        // DREVO
        //
        if (moja_strela && v_pohybe && other.tag == "drevo")
        {

			if (typ_strely != 13) {
				prach.transform.position = gameObject.transform.position;
				prach_par.Play ();
				prach_par.GetComponent<Renderer> ().sortingLayerName = gameObject.GetComponent<Renderer> ().sortingLayerName;
				prach_par.GetComponent<Renderer> ().sortingOrder = gameObject.GetComponent<Renderer> ().sortingOrder + 10;
				zahraj_buch ();
			} else {
				//plameni nech nevzkniknu na dreve
			}

            v_pohybe = false;

			gameObject.GetComponent<SpriteRenderer> ().enabled = false;
            deaktivuj_podstrely();

			if (typ_strely == 13) {
				LeanTween.delayedCall (1f, presun_na_zac);
			} else {
				LeanTween.delayedCall (2f, presun_na_zac);
			}

            // Wood always loses a fixed 20, whatever sila_strely is. At 0 or below, rozbitie_dreva
            // runs. Every object tagged drevo must carry rozbitie.
            other.GetComponent<rozbitie>().zivot -= 20f;
            if (other.GetComponent<rozbitie>().zivot <= 0)
            {
                other.GetComponent<rozbitie>().rozbitie_dreva();
            }
        }
    }



	//*****************************************************CUSTOM METODY
	void vyhodnot_trafenie (GameObject trafeny)
	{
		if (trafeny.name.IndexOf ("karoseria") > -1)
		{
			// Damage goes to the auto_skript on the parent, not on the hit body.
			trafeny.transform.parent.GetComponent<auto_skript>().zivot = trafeny.transform.parent.GetComponent<auto_skript>().zivot - (sila_strely / trafeny.transform.parent.GetComponent<auto_skript>().koef_vydrz);
		}

		if (trafeny.name.IndexOf ("panko") == 0)
		{
			trafeny.GetComponent<panko_controller> ().zivot = trafeny.GetComponent<panko_controller> ().zivot - (sila_strely/trafeny.GetComponent<nastav_panka_skript> ().koef_vydrz);

			if (typ_strely == 13) {
				ParticleSystem par = trafeny.GetComponent<panko_controller> ().flames.GetComponent<ParticleSystem> ();
				par.Play ();
				// The delayed stop is tied to the particle's GameObject and also checks for null,
				// because the person may be destroyed within the 5 seconds.
				LeanTween.delayedCall (par.gameObject, 5f, () => {
					if(par!=null)
						par.Stop ();
				});
			} else {
				//informuje panka o bolesti
				trafeny.GetComponent<panko_controller> ().panko_bolest (trafeny.transform.Find ("bones").gameObject);
			}

		}

        if (trafeny.name.IndexOf("_ragdoll") > -1)
        {
            // Ragdoll parts pass damage to the linked object through target_skript.target.
            trafeny.GetComponent<target_skript>().target.GetComponent<panko_controller>().zivot = trafeny.GetComponent<target_skript>().target.GetComponent<panko_controller>().zivot - (sila_strely / trafeny.GetComponent<target_skript>().target.GetComponent<nastav_panka_skript>().koef_vydrz);

			//ak je zivot panka 0, mame sancu na mtvolu efekty vyhodnit
			if (trafeny.GetComponent<target_skript>().target.GetComponent<panko_controller>().zivot <= 0)
			{
				// The kill effects run only while zivot is 0 or less. Type 13 marks a death by
				// burning and roasts sprites at random; other types bloody sprites at random.
				if (typ_strely == 13)
				{
					trafeny.GetComponent<target_skript>().target.GetComponent<panko_controller>().smrt_uhorenim = true;
					ParticleSystem par = trafeny.GetComponent<target_skript>().target.GetComponent<panko_controller>().flames.GetComponent<ParticleSystem>();
					par.Play ();
					LeanTween.delayedCall (par.gameObject, 5f, () => {
						if (par != null)
						{
							par.Stop ();
						}
					});

					foreach (SpriteRenderer rend in trafeny.GetComponentsInChildren<SpriteRenderer>(false))
					{
						if (_moje.random_range(1,2) == 1)
							_moje.opekacka(rend.transform);

					}

				} else {
					foreach (SpriteRenderer rend in trafeny.GetComponentsInChildren<SpriteRenderer>(false))
					{
						if (_moje.random_range(1, 5) == 1)
							_moje.krvavnicka(rend.transform);
					}
				}
			}
            // The projectile's velocity still holds the value set in FixedUpdate, since it is
            // zeroed only on the next step. So vx 30 pushes the ragdoll with (90, 250) at the
            // impact point.
            trafeny.GetComponent<Rigidbody2D>().AddForceAtPosition(new Vector2(transform.GetComponent<Rigidbody2D>().velocity.x * 3, 250), transform.position);
        }

		//rex dostane zásah
		if (trafeny.layer == LayerMask.NameToLayer ("trex_coll") && gameObject != null && trex != null && trex.GetComponent<dino_controller> () != null) {
			// The trex gets its pain reaction on top of any zivot loss already applied by the
			// caller.
			trex.GetComponent<dino_controller> ().rex_bolest ();
		}

	}

	/// <summary>
	/// Returns the projectile to the pool: deactivates it, makes its sprite visible again for the
	/// next shot, and moves it back to povodna_poloha.
	/// </summary>
	void presun_na_zac()
	{
		//ak je objekt uz zniceny, nic sa nerobi
		if (this == null)
			return;

		List<GameObject> strelyp = transform.parent.GetComponent<vytvor_strely_skript> ().strely_list; //list strel, ktory je v parent-ovi, teda v objekte strely
		gameObject.SetActive (false);
		gameObject.GetComponent<SpriteRenderer> ().enabled = true;
		gameObject.transform.position = povodna_poloha;

	}

	void deaktivuj_podstrely()
	{
		// The renderer is hidden at once, but the sub-shot object stays active for 0.75 s before
		// it is switched off.
		aktualna_podstrela.GetComponent<Renderer> ().enabled = false;
		LeanTween.delayedCall (0.75f, () => {
			if(this!=null)
				aktualna_podstrela.SetActive(false);
		});
	}

	/// <summary>
	/// Plays one of three metal hit sounds, chosen by the random number.
	/// </summary>
	void zahraj_iskra()
	{
		int cislo = _moje.random_range (1, 3);
		if (cislo == 1)
			ps.zahraj_shot ("metal01");
		if (cislo == 2)
			ps.zahraj_shot ("metal02");
		if (cislo == 3)
			ps.zahraj_shot ("metal03");
	}

	void zahraj_buch()
	{
		//ak je skript uz zniceny, zvuk sa neprehra
		if (this == null)
			return;
		
		ps.zahraj_shot ("hit_zem");
	}


}
