using UnityEngine;

public class tank_detektor : MonoBehaviour {

	// referencia na rexa
	GameObject rex;
	dino_controller dc;

	// referencia na nastavenia karosérie
	auto_skript auto_skript;
	tank_skript tank_skript;
	Rigidbody2D karo;

	public float bulldozer_ubytok_zivota = 10;
	public float rex_ubytok_zivota = 20;

	// premenna ktora umoznuje zastavit bulldozer ked je uz osamotenom v koci
	bool bulldozer_zastaveny_na_koci;

	// Use this for initialization
	void Start () {
		rex = GameObject.Find ("trex").gameObject;
		dc = rex.GetComponent<dino_controller> ();

		// The detector must sit three levels below the tank root, and the body must sit two levels
		// below it.
		auto_skript = transform.parent.parent.parent.GetComponent<auto_skript> ();
		tank_skript = transform.parent.parent.parent.GetComponent <tank_skript>();
		karo = transform.parent.parent.GetComponent<Rigidbody2D> ();
	}
	
	void FixedUpdate () {

		// ak je rex po smrti
		if (dc.zivot <= 0) {
			// ak je tank vzdialeny menej ako 2 metre
			if (Mathf.Abs (karo.transform.position.x - rex.transform.position.x) < 2.0f) {
				// brzdi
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
		// rex je v na detektore hned na zaciatku skratka je kamikadze ..... 
		if (other.gameObject.name == "trex" && !tank_skript.ochromeny && dc != null) {
			// znizi rexovi zivot a spusti v nom bolestny handler
			dc.zivot -= rex_ubytok_zivota; //20
			dc.rex_bolest ();
		}
	}
}
