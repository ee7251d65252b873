/*
 * Boss tank that wakes once rex comes within min_vzd_x horizontally, then keeps driving across
 * him. Each time rex passes inward through 10 units of distance, the tank halts and runs a timed
 * attack through LeanTween callbacks. Every third attack lobs three bombs; the others fire a
 * four-shot cannon salvo. The ochromeny flag ties these together: it freezes driving, brakes the
 * body, lowers the engine pitch and shows zabrana. After passing rex by 25 units the tank turns
 * around, so the next crossing can attack again. A torque always rights the body.
 */
using UnityEngine;

public class megatank_skript : MonoBehaviour {

	Transform karo;
	Rigidbody2D karo_rb;
	GameObject rex;

	// zaloha kadencie
	float kadencia_zaloha;

	// true ak bol detektorom zachyteny rex
	bool aktivacia;

	[HideInInspector]
	public bool ochromeny;

	Rigidbody2D kolo1;
	Rigidbody2D kolo2;

	AudioSource snd;

	Transform bod_tahania;

	dino_controller dc;

	vytvor_strely_skript strely_skript;
	Transform ustie;
	Transform ustie2;

	Transform ustie_bomba;

	float vzd;
	float vzd_zaloha;

	/// <summary>
	/// Blocks a second attack until the tank turns around; cleared only when smer flips.
	/// </summary>
	bool uz_zastavil_v_tomto_smere;

	GameObject delo;
	GameObject delo2;

	public float rychlost_vyrovnavania = 300;

	public float min_vzd_x = 8;
	public float rychlost = 500;
	public float kadencia = 2;

	// -1 dolava +1 doprava
	float smer = 1;

	GameObject zabrana;

	GameObject bomba;

	/// <summary>
	/// Counts attacks; the remainder of division by 3 picks the attack type.
	/// </summary>
	int faza_pohybu;

	// Use this for initialization
	void Start () {
		karo = transform.Find ("karoseria");
		karo_rb = karo.GetComponent <Rigidbody2D> ();

		rex = GameObject.Find ("trex").gameObject;

		dc = rex.GetComponent<dino_controller> ();


		kolo1 = transform.Find ("koleso_bull1").GetComponent <Rigidbody2D> ();
		kolo2 = transform.Find ("koleso_bull2").GetComponent <Rigidbody2D> ();

		snd = transform.Find ("karoseria/snd").GetComponent <AudioSource> ();

		bod_tahania = karo.Find ("farba01/bod_tahania");

		zabrana = karo.Find ("farba01/zabrana").gameObject;

		kadencia_zaloha = kadencia;

		strely_skript = GameObject.Find ("strely").GetComponent<vytvor_strely_skript> ();
		ustie = transform.Find ("karoseria/farba01/tank_hlava/delo01/hlaven01");
		ustie2 = transform.Find ("karoseria/farba01/tank_hlava/delo02/hlaven01");
		ustie_bomba = transform.Find ("karoseria/farba01/ustie_bomba");
		delo = transform.Find ("karoseria/farba01/tank_hlava/delo01").gameObject;
		delo2 = transform.Find ("karoseria/farba01/tank_hlava/delo02").gameObject;
		bomba = karo.Find ("farba01/bomba").gameObject;

	}

	void FixedUpdate () {

		// detektor rexa
		if (!aktivacia) {
			if (Mathf.Abs (karo.position.x - rex.transform.position.x) < min_vzd_x) {
				aktivacia = true;

				print ("aktivujem tank");
			}
		}

		// zabrana
		if (ochromeny && !zabrana.activeSelf) {
			zabrana.SetActive (true);
		}

		if (!ochromeny && zabrana.activeSelf) {
			zabrana.SetActive (false);
		}

		// strielanie na rexa
		vzd = Mathf.Abs (rex.transform.position.x - karo.transform.position.x);

		// ------------ Spustenie -------------
		// zaucti sa ze rex prechadza cez strielaciy merac niekde v priestore 10 - 0 metrov kedy zhora smerom dole 
		if (vzd < 10 && vzd_zaloha > 10 && !uz_zastavil_v_tomto_smere && GetComponent<auto_skript>().zivot > 0.0f) {

			faza_pohybu++;

			// Attacks 3, 6, 9 and so on throw bombs; attacks 1, 2, 4 and 5 fire the salvo.
			if (faza_pohybu % 3 == 0) {
				// ---------=============== fáza granátov ============-------------------------

				karo_rb.velocity = Vector2.zero;
				uz_zastavil_v_tomto_smere = true;
				ochromeny = true;
				// With 1.2 as the time unit, bombs with upward speeds 8, 13 and 16 leave at 0.6 s,
				// 1.8 s and 3.0 s. Driving resumes at 3.6 s.
				float casova_konstanta = 1.2f;

				LeanTween.delayedCall (.5f * casova_konstanta, () => {
					vystrel_bomba (8);
				});

				LeanTween.delayedCall (1.5f * casova_konstanta, () => {
					vystrel_bomba (13);
				});

				LeanTween.delayedCall (2.5f * casova_konstanta, () => {
					vystrel_bomba (16);
				});		

				LeanTween.delayedCall (casova_konstanta * 3f , () => {
					ochromeny = false;
				});	


			} else {
				// ---------=============== fáza delovej salvy ============-------------------------

				karo_rb.velocity = Vector2.zero;
				uz_zastavil_v_tomto_smere = true;
				ochromeny = true;
				float casova_konstanta = 1.2f;

				// faktor mirrors the barrel angles when the tank faces the other way. With smer 1,
				// the tilts run 0, +5, +10 and +15 degrees.
				float faktor = -1 * smer;
				float linearny_offset = 0;

				// Salvo timeline with unit 1.2 s: delo fires at 1.2 and 3.6 s, and delo2 fires at
				// 2.4 and 4.8 s. Each shot follows a 1.2 s tilt. Both barrels return to 0 from 4.8
				// to 6.0 s. ochromeny is cleared at 5.4 s.
				LeanTween.rotateZ (delo, linearny_offset * faktor, casova_konstanta);

				LeanTween.delayedCall (casova_konstanta, () => {
					vystrel ();
				});

				LeanTween.rotateZ (delo2, (-5 + linearny_offset) * faktor, casova_konstanta).setDelay (casova_konstanta);

				LeanTween.delayedCall (casova_konstanta * 2f, () => {
					vystrel2 ();
				});

				LeanTween.rotateZ (delo, (-10 + linearny_offset) * faktor, casova_konstanta).setDelay (casova_konstanta * 2.0f);

				LeanTween.delayedCall (casova_konstanta * 3.0f, () => {
					vystrel ();

				});

				LeanTween.rotateZ (delo2, (-15 + linearny_offset) * faktor, casova_konstanta).setDelay (casova_konstanta * 3.0f);

				LeanTween.delayedCall (casova_konstanta * 4.0f, () => {
					vystrel2 ();
				});

				LeanTween.rotateZ (delo, 0 * faktor, casova_konstanta).setDelay (casova_konstanta * 4.0f);
				LeanTween.rotateZ (delo2, 0 * faktor, casova_konstanta).setDelay (casova_konstanta * 4.0f);

				LeanTween.delayedCall (casova_konstanta * 4.5f, () => {
					ochromeny = false;					
				});			
			}
		}

		// podrzi vzdialenost
		vzd_zaloha = vzd;

		if (ochromeny) {
			// Bleeds off 15% of horizontal speed per physics step while stopped. Vertical speed is
			// left to gravity.
			karo_rb.velocity = new Vector2 (karo_rb.velocity.x * .85f, karo_rb.velocity.y);
		}

		// Maps speed 0–10 to 0–1. For example, speed 5 gives 0.5 and a pitch of 0.6 + 0.5·1.4 =
		// 1.3.
		float fac = Mathf.InverseLerp (0, 10, karo_rb.velocity.magnitude);

		if (!ochromeny)
			snd.pitch = Mathf.Lerp (.6f, 2f, fac);
		else
			snd.pitch = .4f;

		if (aktivacia && !ochromeny) {

			// Drive force pushes along -smer at the pull point, and is applied only below speed
			// 13.
			if (karo_rb.velocity.magnitude < 13)
				karo_rb.AddForceAtPosition (new Vector2 (rychlost * -smer, 0), bod_tahania.position);

			// With smer 1 the tank drives left. Once it is more than 25 units left of rex, it
			// reverses, mirrors the body sprite and re-arms the attack trigger. The block at 294
			// is the mirror case.
			if (karo.position.x < rex.transform.position.x - 25 && smer == 1) {

				// uz zastavil v prvotnom smere .. rex je vpravo od tanku, smer je zaporny

				uz_zastavil_v_tomto_smere = false;
				smer = -1;
				karo.Find ("farba01").localScale = new Vector2 (-1, 1);
			}

			if (karo.position.x > rex.transform.position.x + 25 && smer == -1) {

				uz_zastavil_v_tomto_smere = false;

				smer = 1;
				karo.Find ("farba01").localScale = new Vector2 (1, 1);
			}
		}

		// auto pada nabok
		float uhol = karo.rotation.eulerAngles.z;

		// Folds eulerAngles.z from 0–360 into -180–180. For example, 350 becomes -10, which gives
		// a torque of 300·0.1 = 30 back toward upright.
		if (uhol > 180)
			uhol -= 360;

		if (uhol < -180)
			uhol += 360;

		// vyrovnanie bossa
		karo_rb.AddTorque (rychlost_vyrovnavania * (-uhol / 100));
	}

	void vystrel() {
		// A destroyed MonoBehaviour compares equal to null, so delayed callbacks that outlive the
		// tank do nothing.
		if (this == null) {
			return;
		}

		strely_skript.vypusti_raketu (ustie.gameObject, 1, false, karo_rb.velocity, false);
		_moje.vytvor_objekt ("vybuch_moj_velmi_maly2", new Vector2 (ustie.position.x, ustie.position.y), 0f);
	}

	void vystrel2() {
		if (this == null) {
			return;
		}

		strely_skript.vypusti_raketu (ustie2.gameObject, 1, false, karo_rb.velocity, false);
		_moje.vytvor_objekt ("vybuch_moj_velmi_maly2", new Vector2 (ustie2.position.x, ustie2.position.y), 0f);
	}

	void vystrel_bomba(float sila) {
		if (this == null) {
			return;
		}

		// duplikuj bombu
		GameObject nova_bomba = Object.Instantiate (bomba, bomba.transform.position, bomba.transform.rotation);

		nova_bomba.transform.localScale = Vector3.one;
		nova_bomba.transform.parent = GameObject.Find ("bordel").transform;

		nova_bomba.SetActive (true);

		// Horizontal throw speed has the same sign as the drive force; sila sets the upward speed.
		nova_bomba.transform.Find ("zavazie").GetComponent <Rigidbody2D> ().velocity = new Vector2 (smer * -5, sila);

		_moje.vytvor_objekt ("vybuch_moj_velmi_maly2", new Vector2 (ustie_bomba.position.x, ustie_bomba.position.y), 0f);
	}

}
