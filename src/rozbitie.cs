/*
 * Breaks a wooden object when rozbitie_dreva is called. It switches off subobjects and physics,
 * awards 150 score at its position, and moves the TrailsWhite particles there and plays them. It
 * then shows the debris, hides the sprite and collider, and destroys both the particle object and
 * itself after 5 seconds.
 */
using UnityEngine;

public class rozbitie : MonoBehaviour {

	Vector2 bod_dotyku;
	ParticleSystem par_sys;
	[HideInInspector]
	public float zivot = 100;
	GameObject go;
	Rigidbody2D rb;
	public float rychlost_buchnutia = 2;
	public string[] tagy;
	GameObject crepiny;
	GameObject obr;
	

	void Start () {
		par_sys = transform.Find("TrailsWhite").gameObject.GetComponent<ParticleSystem>();
		go = transform.Find("TrailsWhite").gameObject;
		rb = transform.GetComponent<Rigidbody2D>();
		crepiny = transform.Find("crepiny_drevo").gameObject;
		
		if (transform.Find("obr")!=null){
			obr = transform.Find("obr").gameObject;
		}
	}
	
	
	public void rozbitie_dreva(){				
		//vypni zavislosti		
		if ( transform.Find("podobjekty") != null ){ transform.Find("podobjekty").gameObject.SetActive(false); }
		
		// Turning off simulation holds the body still while the breaking effects play.
		if (transform.GetComponent<Rigidbody2D>() != null){ transform.GetComponent<Rigidbody2D>().simulated = false; }
		
		//score
		Camera.main.GetComponent<_game>().pridaj_score(150, transform.position, true);
		
		Vector3 p = go.transform.position;
		p.x = transform.position.x;
		p.y = transform.position.y;
		go.transform.position=p;
		par_sys.Play();
		// A zero duration turns the particle object to -90 degrees on x at once.
		LeanTween.rotateX(go, -90, 0);
		
		//dono par_sys vrd
		par_sys.GetComponent<Renderer>().sortingLayerName = "teren";
				
		crepiny.SetActive(true);

		Destroy(go, 5);			
		transform.GetComponent<SpriteRenderer>().enabled=false;
		
		transform.GetComponent<PolygonCollider2D>().enabled = false;
		
		transform.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionY;
		transform.GetComponent<Rigidbody2D>().freezeRotation = true;
		transform.GetComponent<Rigidbody2D>().drag = 0.8f;
		
		// The 5-second delay matches the particle object's lifetime, so the debris and trails stay
		// visible until both go.
		Destroy(gameObject, 5);
		
	}
	
	
}
