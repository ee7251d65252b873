/*
 * Drives a police car toward the trex in stages. Once the car is within the screen margin, the
 * wheel lock scripts are switched off and both wheels get torque up to a speed cap. When the trex
 * comes within 7 units, the locks go back on and a skid sound plays. After the body has almost
 * stopped, the passengers are released half a second later. The flags odstartovane, zabrzdene and
 * pasazieri_vypusteny each flip only once, so every stage runs a single time per car.
 */
using UnityEngine;

public class policecar_skript : MonoBehaviour {
	
	GameObject rex;
	Transform karo;
	Rigidbody2D karo_rb;
	Rigidbody2D kolo1;
	Rigidbody2D kolo2;	
	bool odstartovane = false;
	bool zabrzdene = false;
	public float rychlost = 10;
	bool pasazieri_vypusteny;
	PlaySound ps;
	Transform bordel;
	public bool zvuk_hukanie = true;
	public bool zvuk_skid = true;
	
	public bool po_zastaveni_kamion_false = true;
	
	int cislo_policajta_v_aute;
	
    void Awake(){
    	// Removes every "_police" occurrence from the object name before any Start runs.
    	gameObject.name = gameObject.name.Replace("_police", "");
    }
	

	void Start () {	
		rex = GameObject.Find("trex");
		karo = transform.Find("karoseria").transform;
		karo_rb = karo.GetComponent<Rigidbody2D>();
		kolo1 = transform.Find("koleso_predne").GetComponent<Rigidbody2D>();
		kolo2 = transform.Find("koleso_zadne").GetComponent<Rigidbody2D>();
		if (karo.Find("gramec_predmet")!=null){
			ps = karo.Find("gramec_predmet").GetComponent<PlaySound>();
		}	
		
		bordel = GameObject.Find("bordel").transform;
		
	}
	
	void FixedUpdate () {
		//startni auto, ked je na obrazovke (s rezervou 5)
		if ( _moje.on_screen(transform , 5) && !odstartovane ){
			odstartovane = true;
			kolo1.gameObject.GetComponent<pseudolimit_koleso>().enabled = false;
			kolo2.gameObject.GetComponent<pseudolimit_koleso>().enabled = false;
			if (zvuk_hukanie){
				ps.zahraj_shot("police01");
			}
		}

		//rozbehni sa
		if (odstartovane && !zabrzdene){
			// Torque is added only while speed is below rychlost, so the car levels off around
			// that speed instead of accelerating forever.
			if (karo_rb.velocity.magnitude < rychlost){
				kolo1.AddTorque(30);
				kolo2.AddTorque(30);
			}
		}
		
		//zabrzdi, ked je trex blizko
		if (  Vector2.Distance(rex.transform.position, karo.position) < 7 && !zabrzdene){
			zabrzdene = true;
			kolo1.gameObject.GetComponent<pseudolimit_koleso>().enabled = true;	
			kolo2.gameObject.GetComponent<pseudolimit_koleso>().enabled = true;
			if (zvuk_skid){
				ps.zahraj_shot("skid01");
			}
		}
		
		if (!pasazieri_vypusteny && zabrzdene ){
			if ( karo_rb.velocity.magnitude < 0.5f){
				pasazieri_vypusteny = true;
				
				//vypusti pasaziera
				LeanTween.delayedCall(0.5f, () => {
				// The this check covers the car being destroyed during the half-second delay
				// before the callback runs.
				if (this!=null && transform.parent.Find("pasazieri")!=null){
					transform.parent.Find("pasazieri").GetComponent<pasazieri_skript>().vypusti_pasazierov(false);
				}
				
				//nastav, ze nie je kamion
				if (this != null && po_zastaveni_kamion_false){
					GetComponent<auto_skript>().kamion = false;
				}
				
				});
			}
		}		
	}

}
