using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


/// <summary>
/// Two touch joysticks. Each follows the finger that touched it first, tracked by fingerId, so both
/// can be held at once.
/// </summary>
public class _ovladanie : MonoBehaviour {

	private RectTransform kruh01, kruh02, stred01, stred02, stred02_nevid;

	private float polomer=1.5f;
	private float spomal = 1.3f;
	private RaycastHit hit;
	private GameObject myCanvas;

	//pociatocna poloha joystickov
	private Vector2 kruh01_orig, kruh02_orig;

	//stlacenie tlacidla
	[HideInInspector]
	public bool btn01_down, btn02_down;//kym je stlacene
	[HideInInspector]
	public bool btn01_pressed, btn02_pressed;//jeden frame
	[HideInInspector]
	public bool btn01_released, btn02_released;//jeden frame

	//fade vypnutia
	private bool fading_failed_zapnuty;
	private float alpha_orig;

	//komplikovany je mobilek bo tam su multyple touche
	private int idcko01 = -999;
	/// <summary>
	/// -999 marks a stick that no finger holds; the same applies to idcko01 above.
	/// </summary>
	private int idcko02 = -999;

	// Use this for initialization
	void Start () {
		//menej sekretarsky hack ako GetChild
		kruh01 = GameObject.Find ("btn01/kruh01").GetComponent<RectTransform> ();
		kruh02 = GameObject.Find ("btn02/kruh02").GetComponent<RectTransform>();
		stred01 = GameObject.Find ("btn01/kruh01/stred01").GetComponent<RectTransform>();
		stred02 = GameObject.Find ("btn02/kruh02/stred02").GetComponent<RectTransform>();
		stred02_nevid = GameObject.Find ("btn02/kruh02/stred02_nevid").GetComponent<RectTransform>();
		myCanvas = GameObject.Find ("Canvas");
		kruh01_orig = kruh01.anchoredPosition;
		kruh02_orig = kruh02.anchoredPosition;
		alpha_orig = kruh01.transform.GetComponent<Image> ().color.a;

	}

	// Update is called once per frame
	void Update () {

		foreach (Touch touch in Input.touches) {
			HandleTouch (touch.fingerId, touch.position, touch.phase);
		}

		cekuj_vypnutie ();

	}

	//--------------------------------

	void HandleTouch (int touchFingerId, Vector3 touchPosition, TouchPhase touchPhase) {
		//deteguj layer ovladania (a extra deteguje hladinu, takze ju je treba vypnut.)
		int layerMask = 1 << LayerMask.NameToLayer("ovladanie");

		// A zero-length ray acts as a point hit test on the ovladanie layer only.
		RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(touchPosition), Vector2.zero, Mathf.Infinity, layerMask);


		//ak mimo btn sa stlaci, bolo kedysi
		//len ak je down
		if(hit.collider==null && touchPhase==TouchPhase.Began){return;}

		//--------
		//= = = = = = = = = = = = = = = = =
		//BTN01



		if(hit.collider!=null && hit.collider.name=="btn01" && touchPhase == TouchPhase.Began){
			idcko01 = touchFingerId; 
			btn01_down = true;
			btn01_pressed = true;		
			// The ring jumps to where the finger landed.
			kruh01.position = (Vector2)Camera.main.ScreenToWorldPoint(touchPosition);
			if (!fading_failed_zapnuty) {
				LeanTween.cancel(kruh01.gameObject);
				LeanTween.alpha (kruh01, alpha_orig, 0f);
			}
		}



		if(btn01_down && touchFingerId == idcko01){
			if(touchPhase ==  TouchPhase.Moved){


				Vector2 dlhy_vektor = Camera.main.ScreenToWorldPoint(touchPosition);
					dlhy_vektor = dlhy_vektor - (Vector2) kruh01.position;

				// The right side is just polomer, so the knob stays within 1.5 units; a finger 3
				// units out puts the knob at 1.5.
				if (dlhy_vektor.magnitude > (Vector3.Normalize(dlhy_vektor)*polomer).magnitude){
					stred01.position = kruh01.position + Vector3.Normalize(dlhy_vektor)*polomer;
				}
				else {
					stred01.position = (Vector2)Camera.main.ScreenToWorldPoint(touchPosition);
				}
			}

			if (touchPhase ==  TouchPhase.Ended || touchPhase == TouchPhase.Canceled) {
				idcko01 = -999;
				btn01_down = false;
				btn01_released = true;
				// On release the ring returns in 0.26 s and the knob recentres in 0.39 s.
				LeanTween.move (kruh01, kruh01_orig, 0.2f * spomal);
				LeanTween.move (stred01, Vector2.zero, 0.3f * spomal);

			}
		}

		//= = = = = = = = = = = = = = = = = 
		//BTN 02
		//------------

		if(hit.collider!=null && hit.collider.name=="btn02" && touchPhase == TouchPhase.Began){
			idcko02= touchFingerId; 
			btn02_down = true;
			btn02_pressed = true;

			kruh02.position = (Vector2)Camera.main.ScreenToWorldPoint(touchPosition);

			if (!fading_failed_zapnuty) {
				LeanTween.cancel(kruh02.gameObject);
				LeanTween.alpha (kruh02, alpha_orig, 0f);
			}
		}



		if(btn02_down && touchFingerId == idcko02){
			if(touchPhase ==  TouchPhase.Moved){


				Vector2 dlhy_vektor = Camera.main.ScreenToWorldPoint(touchPosition);
				dlhy_vektor = dlhy_vektor - (Vector2) kruh02.position;

				if (dlhy_vektor.magnitude > (Vector3.Normalize(dlhy_vektor)*polomer).magnitude){
					stred02.position = kruh02.position + Vector3.Normalize(dlhy_vektor)*polomer;
				}
				else {
					stred02.position = (Vector2)Camera.main.ScreenToWorldPoint(touchPosition);
				}
				//tento je ignoruje prvy paragraf (a nemoze mat fade action ON)
				stred02_nevid.position =  (Vector2)Camera.main.ScreenToWorldPoint(touchPosition);
			}

			if (touchPhase ==  TouchPhase.Ended || touchPhase == TouchPhase.Canceled) {
				idcko02 = -999;
				btn02_down = false;
				btn02_released = true;
				LeanTween.move (kruh02, kruh02_orig, 0.2f * spomal);
				LeanTween.move (stred02, Vector2.zero, 0.3f * spomal);
				LeanTween.move (stred02_nevid, Vector2.zero, 0.3f * spomal);
			}
		}
		//= = = = = = = = = = = = = = = = = 


	}


	public Vector2 joystick01_vec(){
		Vector2 vec;
		if (btn01_down) {
			// Knob offset divided by the radius, so the length is 0..1; it is zero while released.
			vec =  (Vector2)(stred01.position - kruh01.position)/polomer;
		} else {
			vec = Vector2.zero;
		}
		return vec;
	}

	
	//ten posledny knopofku co si zobral
	public Vector2 joystick02_vec(){
		// There is no down check, and stred02_nevid is unclamped, so the length can exceed 1.
		// Downward y is boosted: (0,-1) becomes (0,-1.5).
		Vector2 vec = (Vector2)(stred02_nevid.position - kruh02.position)/polomer;

		if (vec.y < 0) {
			vec.y = vec.y * 1.5f;
		}

		return vec;
		}

	void cekuj_vypnutie () {
		//po tem ako zbehne animacia his a to vypne joysticky
		if (gameObject != null && _game.well_done_vybehlo) {
			// Well done turns off the whole control object.
			gameObject.SetActive (false);
		}


		//ak skonci failed a nezbehlo vypnutie (lebo pauza je zapnuta)
		//po tem ako zbehne animacia his a to vypne joysticky
		if (gameObject != null && _game.failed_vybehlo && fading_failed_zapnuty == false) {
			
			// The flag also stops new touches from restoring alpha. The rings fade out over 1 s
			// after a 0.5 s delay.
			fading_failed_zapnuty = true;
			zapni_fade1 (0.5f);
			zapni_fade2 (0.5f);
		}
	}

	void zapni_fade1 (float cas1) {
		LeanTween.alpha (kruh01, 0, 1).setDelay(cas1);
	}

	void zapni_fade2(float cas1) {
		LeanTween.alpha (kruh02, 0, 1).setDelay(cas1);
	}
		
}
