/*
 * Drives the bulldozer: once the trex is within min_vzd_x, it pushes the body toward the trex and
 * turns around after overshooting by 20 units. Driving stops while ochromeny is set by the
 * detector. Every step it also sets the engine pitch from speed and applies a torque that rights
 * the body toward level. Start also shows the jump hint panel and hides it again later.
 */
using UnityEngine;

public class bulldozer_skript : MonoBehaviour {

	Transform karo;
	Rigidbody2D karo_rb;
	GameObject rex;

	bool aktivacia;
	
	[HideInInspector] public bool ochromeny;
	Rigidbody2D kolo1;
	Rigidbody2D kolo2;

	AudioSource snd;

	Transform bod_tahania;

	dino_controller dc;

	public float rychlost_vyrovnavania = 300;

	public float min_vzd_x = 8;

	public float rychlost = 500;
	float smer = 1;

	RectTransform infopanel_jump;


	// Use this for initialization
	void Start () {
		karo = transform.Find("karoseria");
		karo_rb = karo.GetComponent<Rigidbody2D>();
		rex = GameObject.Find("trex").gameObject;
		dc = rex.GetComponent<dino_controller>();

		kolo1 = transform.Find("koleso_bull1").GetComponent<Rigidbody2D>();
		kolo2 = transform.Find("koleso_bull2").GetComponent<Rigidbody2D>();
		snd = transform.Find("karoseria/snd").GetComponent<AudioSource>();

		bod_tahania = karo.Find("farba01/bod_tahania");

		infopanel_jump = GameObject.Find("infopanel_jump").GetComponent<RectTransform>();
		// The hint slides in after 1 second and slides back out 5 seconds after arriving.
		LeanTween.moveY(infopanel_jump,-45,0.3f).setDelay(1).setOnComplete(()=>{
			LeanTween.moveY(infopanel_jump,160,0.3f).setDelay(5);
		});
	}
	
	void FixedUpdate () {
		if (!aktivacia){
			//aktivovat na vzdialenost
			if (Mathf.Abs(karo.position.x - rex.transform.position.x) < min_vzd_x){
				aktivacia = true;
				print("aktivujem bulldozer");
			}
		}

		//zvysovanie tonu motora podla rychlosti pojazdu
		float normalizovana_rychlost = Mathf.InverseLerp(0, 10, karo_rb.velocity.magnitude);
		if(!ochromeny){
			// Speeds from 0 to 10 map to a pitch from 0.6 to 2; for example, speed 5 gives 1.3.
			snd.pitch = Mathf.Lerp(0.6f, 2, normalizovana_rychlost);
		} else {
			snd.pitch = 0.4f;
		}

		if (aktivacia && !ochromeny){
			if (karo_rb.velocity.magnitude < 7 ){
				// Force points left when smer is 1 and right when it is -1; no force is added at
				// speeds of 7 or more.
				karo_rb.AddForceAtPosition(new Vector2 (rychlost*-smer,0), bod_tahania.position);
			}

			if (karo.position.x < rex.transform.position.x-20 && smer == 1){
				smer = -1;
				karo.Find("farba01").localScale = new Vector2(-1, 1);
			}

			if (karo.position.x > rex.transform.position.x+20 && smer == -1){
				smer = 1;
				karo.Find("farba01").localScale = new Vector2(1, 1);
			}
		}

		//vyrovnavanie pojazdu do roviny zeme
		Quaternion rotacia = karo.rotation;
		float uhol = rotacia.eulerAngles.z;

		// Euler z runs from 0 to 360; folding it into -180..180 lets the torque turn the short
		// way, e.g. 350 becomes -10, giving a torque of 300*0.1 = +30.
		if (uhol > 180){
			uhol -= 360;
		}

		if (uhol < -180){
			uhol += 360;
		}

		karo_rb.AddTorque(rychlost_vyrovnavania*(-uhol/100));
	}
}
