using UnityEngine;

/// <summary>
/// Handles the hit trigger of a megatank, whose root object is three levels up. Touching the trex
/// costs it rex_ubytok_zivota unless the tank is ochromeny. Once the trex is dead, the tank stalls
/// and coasts down when within 2 units of it on the x axis.
/// </summary>
public class megatank_detektor: MonoBehaviour
{
	//veci, ktore tank inak pouziva, musime si tu vyhladat:
	GameObject rex;
	dino_controller dc;
	auto_skript auto_skript; //toto je parent od parenta od parenta (nasho)
	megatank_skript tank_skript; //toto je parent od parenta od parenta (nasho)
	Rigidbody2D karo;

	public float bulldozer_ubytok_zivota = 10f;
	public float rex_ubytok_zivota = 20f;
	bool bulldozer_zastaveny_na_koci;

	// Use this for initialization
	void Start () 
	{
		
		rex = GameObject.Find ("trex").gameObject;
		dc = rex.GetComponent<dino_controller> ();
		auto_skript = transform.parent.parent.parent.GetComponent<auto_skript>();
		tank_skript = transform.parent.parent.parent.GetComponent<megatank_skript>();
		// The karoseria rigidbody is two levels up, one level below the root that holds the
		// scripts.
		karo = transform.parent.parent.GetComponent<Rigidbody2D> ();

	}

	void FixedUpdate()
	{
		//ak je rex mrtvy a tank je pri nom, tank zastavi
		if (dc.zivot <= 0) {
			// This applies only while the trex's zivot is 0 or less. Within 2 units, velocity
			// decays 10% per step; farther away, the ochromeny flag is cleared again.
			if (Mathf.Abs (karo.transform.position.x - rex.transform.position.x) < 2f) {
				bulldozer_zastaveny_na_koci = true;
				tank_skript.ochromeny = true;
				karo.velocity *= 0.9f;
			} else {
				tank_skript.ochromeny = false;
			}
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		// Matches only an object named exactly "trex".
		if (other.gameObject.name == "trex" && !tank_skript.ochromeny && dc != null)
		{
			dc.zivot -= rex_ubytok_zivota;
			dc.rex_bolest ();
		}
	}

}

/// <summary>
/// Drives a patrolling tank that wakes once the trex is within min_vzd_x on x. It pushes its body
/// toward the trex and turns around 20 units past it. Each time the gap falls through 10 in a
/// direction, it halts, sweeps its cannon and fires three times. ochromeny, set here or by the
/// detector, stops driving and lowers the engine pitch. A torque keeps the body upright.
/// </summary>
public class tank_skript : MonoBehaviour
{
	Transform karo;
	Rigidbody2D karo_rb;
	GameObject rex;
	float kadencia_zaloha;
	public float rychlost_vyrovnavania = 300f;
	public float min_vzd_x = 8f;
	bool aktivacia = false;
	[HideInInspector]
	public bool ochromeny = false;
	public float rychlost = 500f;
	float smer = 1f;
	Rigidbody2D kolo1;
	Rigidbody2D kolo2;
	AudioSource snd;
	Transform bod_tahania;
	public float kadencia = 2f;
	dino_controller dc;
	vytvor_strely_skript strely_skript;
	Transform ustie;
	float vzd;
	/// <summary>
	/// The previous step's distance, used to spot the gap crossing 10. It starts at 0, so the first
	/// step cannot trigger the stop.
	/// </summary>
	float vzd_zaloha;
	bool uz_zastavil_v_tomto_smere;
	GameObject delo;

	// Use this for initialization
	void Start () 
	{
		karo = transform.Find ("karoseria");
		karo_rb = karo.GetComponent<Rigidbody2D> ();
		rex = GameObject.Find ("trex").gameObject;
		dc = rex.GetComponent<dino_controller> ();
		kolo1 = transform.Find ("koleso_bull1").GetComponent<Rigidbody2D> ();
		kolo2 = transform.Find ("koleso_bull2").GetComponent<Rigidbody2D> ();
		snd = transform.Find ("karoseria/snd").GetComponent<AudioSource> ();
		bod_tahania = karo.Find ("farba01/bod_tahania");
		kadencia_zaloha = kadencia;
		strely_skript = GameObject.Find ("strely").GetComponent<vytvor_strely_skript> ();
		ustie = transform.Find ("karoseria/farba01/tank_hlava/delo01/hlaven01"); 
		delo = transform.Find ("karoseria/farba01/tank_hlava/delo01").gameObject;

	}
	
	void FixedUpdate () 
	{

		//tank sa aktivuje podla vzdialenosti
		if (!aktivacia)
		{
			if (Mathf.Abs(karo.position.x - rex.transform.position.x) < min_vzd_x)
			{
				aktivacia = true;
				print ("aktivujem tank");
			}
		}

		//zastave a pristelia na zadok
		vzd = Mathf.Abs (rex.transform.position.x - karo.transform.position.x);


		// Triggers only when the gap moves from above 10 to below 10, once per travel direction,
		// and only while auto_skript zivot is positive.
		if (vzd < 10 && vzd_zaloha > 10 && !uz_zastavil_v_tomto_smere && GetComponent<auto_skript>().zivot>0)
		{
			karo_rb.velocity = Vector2.zero;
			uz_zastavil_v_tomto_smere = true;
			ochromeny = true;


			// Timeline: the cannon tilts to 10° over 0.75 s and fires at 1 s, tilts to −10° and
			// fires at 2 s, returns to 0° and fires at 3 s, and driving is released at 4 s.
			float cas_nakuknutia = .75f;
			float cas_strelania = 1f;
			LeanTween.rotateZ (delo, 10, cas_nakuknutia);
			LeanTween.delayedCall (cas_strelania, () => {
				vystrel ();
			});

			LeanTween.rotateZ (delo, -10, cas_nakuknutia).setDelay (cas_strelania);
			LeanTween.delayedCall (2 * cas_strelania, () => {
				vystrel ();
			});

			LeanTween.rotateZ (delo, 0, cas_nakuknutia).setDelay (cas_strelania*2f);
			LeanTween.delayedCall (cas_strelania*3f, () => {
				vystrel ();
			});

			LeanTween.delayedCall (cas_strelania*4f, () => {
				ochromeny =false;
			});

		}




		// Stored after the crossing test, so the next step compares against this step's distance.
		vzd_zaloha = vzd;




		//tank zastavi aj pocas ochromenia
		if (ochromeny)
		{
			// Only the x speed is zeroed, so gravity and landing still act on y.
			karo_rb.velocity = new Vector2 (0, karo_rb.velocity.y);
		}


		//zmena pitchu
		float speed = Mathf.InverseLerp (0, 10, karo_rb.velocity.magnitude);
		if (!ochromeny)
			snd.pitch = Mathf.Lerp (0.6f, 2f, speed);
		else
			snd.pitch = 0.4f;

		if (aktivacia && !ochromeny)
		{
			// Pushes only below 7 m/s. smer 1 gives a force of −500 on x, so smer 1 drives left.
			if (karo_rb.velocity.magnitude < 7f) {
				karo_rb.AddForceAtPosition (new Vector2 (rychlost*-smer, 0), bod_tahania.position);
			}

			//ZMENA SMERU - DIST OD REXE
			if (karo.position.x < rex.transform.position.x - 20 && smer == 1)
			{
				uz_zastavil_v_tomto_smere = false;
				smer = -1f;
				karo.Find ("farba01").localScale = new Vector2 (-1, 1);
				
			} 
			if (karo.position.x > rex.transform.position.x + 20 && smer == -1)
			{
				uz_zastavil_v_tomto_smere = false;
				smer = 1f;
				karo.Find ("farba01").localScale = new Vector2 (1,1);
			}

		}

		//ROTOVANIE TANKU NA 0
		float zaklon= karo.rotation.eulerAngles.z;
		if (zaklon>180)
			zaklon-=360;
		if (zaklon<-180)
			zaklon+=360;
		karo_rb.AddTorque ( rychlost_vyrovnavania * (-zaklon/100f) );
	}


	//vystrel z dela
	void vystrel()
	{
		// Called from delayed callbacks, which may fire after the tank is destroyed.
		if (this == null)
			return;
		
		// Fires from the muzzle and passes the body's current velocity to vypusti_raketu.
		strely_skript.vypusti_raketu (ustie.gameObject, 2, false, karo_rb.velocity, false);

		//buch, ako output z hlavne
		_moje.vytvor_objekt ("vybuch_moj_velmi_maly2",ustie.position,0f);
	}
}
