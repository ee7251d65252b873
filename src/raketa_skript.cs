/*
 * Flies a rocket along its own right axis with a growing speed plus an added velocity, and after
 * 0.4 s steers it toward the target its detektor_raketa child reports. With moja_strela set, it
 * explodes on car bodies and on its targeted panko or ragdoll, and damages them. Otherwise it
 * explodes on the trex collision layer and lowers the trex's health. Each hit runs the same steps:
 * stop moving, show the explosion, stop the trail and sound, hide the sprite, and destroy the
 * object after 5 seconds so the effect can finish.
 */
using UnityEngine;

public class raketa_skript : MonoBehaviour {

	Rigidbody2D rb;
	Vector3 povodna_poloha;
	public float rychlost;
	[HideInInspector]
	public float sila_strely = 20;
	public bool v_pohybe = true;
	public bool moja_strela = true;
	[HideInInspector]
	public GameObject hlaven;
	Collider2D strela_kol;
	GameObject trex;
	[HideInInspector]
	public Vector2 pridavok_rychlosti;
	float cas = 0f;
	detektor_raketa dr;
	float uhlova_rychlost = 100f;
	[HideInInspector]
	public bool navigovana=true;
	dino_controller dc;
	dotyk_huba do_huba;

	void Start () {
		rb = transform.GetComponent<Rigidbody2D>();
		povodna_poloha = transform.position;	
		strela_kol = transform.GetComponent<Collider2D>();	
		trex = GameObject.Find("trex");
		do_huba = trex.transform.Find("trex_anim/hips/spine/neck/head/huba").GetComponent<dotyk_huba>();
		
		
		//detektor rakiet
		dr = transform.Find("detektor_raketa").GetComponent<detektor_raketa>();
		dc = trex.GetComponent<dino_controller>();		
		
		//ignoruj zvlastne kolidery - lebo bug
		Collider2D hjaw_coll = trex.transform.Find("trex_coll/hjaw").GetComponent<Collider2D>();	
		Collider2D jaw2_coll = trex.transform.Find("trex_coll/jaw2").GetComponent<Collider2D>();		
		// From here on, the rocket's collider no longer registers contacts with the trex's hjaw
		// and jaw2 colliders.
		Physics2D.IgnoreCollision(strela_kol, hjaw_coll);
		Physics2D.IgnoreCollision(strela_kol, jaw2_coll);
	}
	
	void FixedUpdate () {

		if (v_pohybe){
			// Velocity is rewritten every physics step from heading, rychlost and
			// pridavok_rychlosti, so any push from a collision is lost on the next step.
			rb.velocity = (Vector2)transform.right * rychlost + pridavok_rychlosti;
			
			float dot_product = Vector3.Dot(rb.velocity, transform.right);
			
			// While forward speed is below 15, rychlost grows by 5 per second; for example, a
			// rocket starting at 10 with no added velocity reaches 15 after one second.
			if (dot_product < 15){ rychlost += Time.deltaTime * 5; }
			
			
			//po 1.0 sekundach v rychlosti do 10, pridavok je 0
			cas+=Time.deltaTime;
			// The added velocity is cleared only once the rocket is over a second old and its
			// forward speed is still below 10.
			if (cas > 1f && dot_product < 10){ pridavok_rychlosti = Vector2.zero; }
			
		}else{
			rb.velocity = Vector2.zero;
		}
		
		//znic ju, ked je mimo obrazovku
		if (v_pohybe){
			// Only moving rockets are removed this way; exploded ones wait for their delayed
			// Destroy.
			if (!_moje.on_screen(transform, 100)){
				Destroy(gameObject);
			}
		}

		
		
		//gulianie podla detektora - namieř rakety na target.
		if (cas > 0.4f && navigovana){
			if (dr.target != null){ 
				// The vector points from the target to the rocket, and the z of its cross product
				// with the rocket's right axis gives a signed turn. That turn is 0 when the rocket
				// points straight at the target. Each second of steering adds 100 to
				// uhlova_rychlost, so after 2 s the turn rate factor is 300.
				Vector2 smer_k_targetu = transform.position - dr.target.transform.position;
				smer_k_targetu.Normalize();
				float rotateAmount = Vector3.Cross(smer_k_targetu, transform.right).z;
				rb.angularVelocity = uhlova_rychlost * rotateAmount;
				uhlova_rychlost  += Time.deltaTime*100;
			}else{
				rb.angularVelocity = 0f;
			}
		}else{
			rb.angularVelocity = 0f;		
		}


	}
	
	
	private void OnTriggerEnter2D (Collider2D other){
		
		if (moja_strela){
	
			//strela do nepriatela
			if (other.gameObject.name == "karoseria" && v_pohybe) { 			
				
				v_pohybe = false;
				transform.Find("vybuch_moj").gameObject.SetActive(true);
				transform.Find("chvost").GetComponent<ParticleSystem>().Stop();
				transform.Find("nitro_snd").GetComponent<AudioSource>().Stop();
				Destroy(gameObject, 5);
				transform.gameObject.GetComponent<SpriteRenderer>().enabled = false;
				if (other.transform.parent.GetComponent<auto_skript>()!= null){
					// Damage scales down with koef_vydrz; for example, sila_strely 20 against
					// koef_vydrz 2 removes 5*20/2 = 50 from zivot.
					other.transform.parent.GetComponent<auto_skript>().zivot-= 5 * sila_strely / other.transform.parent.GetComponent<auto_skript>().koef_vydrz;
				}
			}
	
	
			
			//strela na panka
			if (other.gameObject.name.IndexOf("panko")==0 || other.gameObject.name.IndexOf("_ragdollxxx")>-1 ) { 
				if (v_pohybe && other.gameObject.name.IndexOf("detektor")==-1 ){
				
					// Only the rocket's current target is hit; other pankos, and objects whose
					// names contain detektor, are passed through.
					if (dr.target == other.gameObject){
				
						v_pohybe = false;
						transform.Find("vybuch_moj").gameObject.SetActive(true);
						transform.Find("chvost").GetComponent<ParticleSystem>().Stop();
						transform.Find("nitro_snd").GetComponent<AudioSource>().Stop();
						Destroy(gameObject, 5);
						transform.gameObject.GetComponent<SpriteRenderer>().enabled = false;
						if (other.GetComponent<panko_controller>()!= null){
							other.GetComponent<panko_controller>().zivot = 0;
						}
						if (other.GetComponent<panko_controller>()!= null){
							other.GetComponent<panko_controller>().aktivny = true;
						}
					}
				}
			}
	
			
			
			//vybuchni na aute 
			if (other.gameObject.name == "karoseria"
				&& other.transform.parent.gameObject.name.IndexOf("auto")==0
				&& v_pohybe
				&& dr.target == other.gameObject){
				
				v_pohybe = false;
				transform.Find("vybuch_moj").gameObject.SetActive(true);
				transform.Find("chvost").GetComponent<ParticleSystem>().Stop();
				transform.Find("nitro_snd").GetComponent<AudioSource>().Stop();
				Destroy(gameObject, 5);
				transform.gameObject.GetComponent<SpriteRenderer>().enabled = false;
			}			
			
			
		}else{
			
			//strela z nep na trexa
			if ( !moja_strela && v_pohybe && trex != null ){
				if ( other.gameObject.layer == LayerMask.NameToLayer("trex_coll")){				
				v_pohybe = false;
				transform.Find("vybuch_moj").gameObject.SetActive(true);
				transform.Find("chvost").GetComponent<ParticleSystem>().Stop();
				transform.Find("nitro_snd").GetComponent<AudioSource>().Stop();
				Destroy(gameObject, 5);
				transform.gameObject.GetComponent<SpriteRenderer>().enabled = false;				
				// An enemy hit triggers the pain reaction and then subtracts sila_strely from the
				// trex's health.
				trex.GetComponent<dino_controller>().rex_bolest();

				
					if (dc != null){
						dc.zivot-=sila_strely;
			 
						//try polomenie
						if (dc.zivot <= 0){
			 				// When health reaches zero or less, the ragdoll head gets a random
			 				// sideways push between -300 and 300 and an upward push of 300.
			 				dc.trex_ragdoll.Find("head").GetComponent<Rigidbody2D>().AddForce(new Vector2(_moje.random_range(-300, 300) ,300 ));
						}
					}					
			}}
		}
		
	}

}
