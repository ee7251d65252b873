/*
 * Zone that reframes the camera while rex is inside. On enter it sets extra_zoom at once and eases
 * extra_offset toward this zone's values. On exit it can reset both to zero and can turn the zone
 * off. Once the level is won or failed, the zone turns itself off.
 */
using UnityEngine;

public class menic_zoom : MonoBehaviour {

	static System.Action<Vector2> lb;

	public float extra_zoom;
	public Vector2 extra_offset = Vector2.zero;
	public bool nulovanie_pri_exite = true;
	public bool deaktivuj_pri_exite;

	// Use this for initialization
	void Start () {
		
	}

	void FixedUpdate () {
		if (_game.well_done_vybehlo || _game.failed_vybehlo) {
			gameObject.SetActive (false);
		}
	}

	void OnTriggerEnter2D(Collider2D other) 
	{
		if (other.name == "trex") {
			plynulo_zmen_offset(extra_offset);
			Camera.main.GetComponent <Awesome2DCamera>().extra_zoom = extra_zoom;
		}
	}

	void OnTriggerExit2D(Collider2D other) 
	{
		// With both exit flags on, the reset runs twice; the second call only restarts the same
		// tween.
		if (nulovanie_pri_exite && other.name == "trex") {
			plynulo_zmen_offset(Vector2.zero);
		    Camera.main.GetComponent <Awesome2DCamera>().extra_zoom = 0;
		}
		if (deaktivuj_pri_exite && other.name == "trex") {

			plynulo_zmen_offset(Vector2.zero);
			Camera.main.GetComponent <Awesome2DCamera>().extra_zoom = 0;
			gameObject.SetActive (false);
		}
	}

	void plynulo_zmen_offset(Vector2 vec) {
		// Cancelling tweens on this object stops a running enter tween from fighting the exit
		// tween. The new tween starts from the current offset, so an interrupted move continues
		// smoothly.
		LeanTween.cancel (gameObject);
		// Eases out exponentially over 2.5 s, writing the camera offset each tween update.
		LeanTween.value(gameObject, Camera.main.GetComponent <Awesome2DCamera>().extra_offset, vec, 2.5f).setOnUpdate(
			(Vector2 val)=> {
				Camera.main.GetComponent <Awesome2DCamera>().extra_offset = val;
			}
		).setEaseOutExpo();

	}
}
