/*
 * Gives the background a parallax effect by shifting its x opposite to the trex's travel, scaled
 * by posuv, and turning an optional sun by the same travel. For example, if the trex moves 100
 * units with the defaults, the background moves 5 units back and the sun turns by -50 degrees.
 */
using UnityEngine;

public class posuvanie_pozadia : MonoBehaviour {

	Transform rex;
	float original_rex_x;
	float original_pozadie_x;
	public float posuv = 0.05f;
	public Transform slnko;
	float original_slnko_rotacia;
	public float rotacia_slnka = 0.5f;

	void Start () {
		rex = GameObject.Find("trex").transform;
		original_rex_x = rex.position.x;
		original_pozadie_x = transform.position.x;
		if ( slnko != null){
			original_slnko_rotacia = slnko.transform.eulerAngles.z;
		}
	}

	void Update () {
		
		float new_rex_x = rex.position.x;
		Vector3 p = transform.position;	
		
		float odchylka = new_rex_x-original_rex_x;
		
		p.x=original_pozadie_x-odchylka*posuv;
		
		transform.position=p;
		
		
		if (slnko != null){
			slnko.rotation = Quaternion.Euler(0, 0, original_slnko_rotacia-odchylka*rotacia_slnka);
		}
	}
}
