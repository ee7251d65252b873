/*
 * Drives an enemy vehicle that stays idle until the trex is within vzd_min on the x axis, then
 * pushes it toward the trex and turns it around after passing more than 20 units beyond. While the
 * trex is within 10 units and alive, it fires a rocket from the barrel on a cooldown. Start caches
 * scene objects by name, and FixedUpdate does all movement and firing each physics step.
 */
using UnityEngine;

public class bombarder2_skript : MonoBehaviour {
	Transform karo;
	Rigidbody2D karo_rb;
	GameObject rex;
	float vzd;
	public float vzd_min = 15f;
	Transform bod_tahania;
	float original_y;
	float sila = -50;
	float max_rychlost = 10;
	float kadencia = 3;
	float kadencia_original;
	Transform bordel;
	bool aktivovany;
	vytvor_strely_skript vytvor_strely;
	GameObject hlaven;
	
	// Use this for initialization
	void Start () {
		karo = transform.Find("karoseria");
		karo_rb = karo.GetComponent<Rigidbody2D>();
		rex = GameObject.Find("trex").gameObject;

		bod_tahania = karo.Find("bod_tahania");
		original_y = karo.position.y;

		bordel = GameObject.Find("bordel").transform;

		kadencia_original = kadencia;

		rex.GetComponent<dino_controller>().predmet_na_kukanie_po_well_done = karo.Find("vrak").gameObject;

		vytvor_strely = GameObject.Find("strely").GetComponent<vytvor_strely_skript>();
		hlaven = karo.Find("farba04/tank_hlava/delo01/hlaven01").gameObject;
	}

	void FixedUpdate () {
		vzd = rex.transform.position.x - karo.position.x;
		if (Mathf.Abs(vzd) < vzd_min){
			// Activation is never cleared once set, so the vehicle keeps driving after the trex
			// moves away.
			aktivovany = true;
		}

		if (!aktivovany) return;

		// Example: with the trex 25 units to the right (vzd = 25) while pushing left, sila flips
		// to +50, the sprite is mirrored and the body snaps back to its starting height.
		if (vzd > 20 && Mathf.Sign(sila) < 0){
			sila = 1*Mathf.Abs(sila);
			LeanTween.scaleX(karo.gameObject, -1*Mathf.Abs(karo.transform.localScale.x), 0);
			LeanTween.moveY(karo.gameObject, original_y, 0);
			karo_rb.angularVelocity = 0;
		}
		if (vzd < -20 && Mathf.Sign(sila) > 0){
			sila = -1*Mathf.Abs(sila);
			LeanTween.scaleX(karo.gameObject, 1*Mathf.Abs(karo.transform.localScale.x), 0);
			LeanTween.moveY(karo.gameObject, original_y, 0);
			karo_rb.angularVelocity = 0;
		}

		// Force is only added below max_rychlost; at or above it, velocity is damped by 10% per
		// step instead.
		if (karo_rb.velocity.magnitude < max_rychlost){
			karo_rb.AddForceAtPosition(Vector2.right*sila, bod_tahania.position);
		} else {
			karo_rb.velocity *= 0.9f;
		}

		kadencia -= Time.deltaTime;
		// The cooldown keeps running while out of range, so a shot can fire as soon as the trex
		// comes within 10 units.
		if (kadencia < 0 && Mathf.Abs(vzd)<10 && rex.GetComponent<dino_controller>().zivot > 0){
			kadencia = kadencia_original;
			vytvor_strely.vypusti_raketu(hlaven, 1, false, Vector2.zero, true);
			_moje.vytvor_objekt("vybuch_moj_velmi_maly2", hlaven.transform.position, 0);
		}
	}
}
