/*
 * Kept active only in the scene for which _moje.levelka_podla_sceny returns 1. The first time the
 * parent's bar3_skript hodnota drops below 100, this element slides to Y 100 after a one second
 * delay.
 */
using UnityEngine;

public class firebar_info_skript : MonoBehaviour {

	bool info_ukazane=true;
	void Start () {
		if (_moje.levelka_podla_sceny () != 1) {
			gameObject.SetActive (false);
		}
	}
	
	void FixedUpdate () {

		if (info_ukazane == true && transform.parent.GetComponent<bar3_skript>().hodnota<100) {
			info_ukazane = false;

			LeanTween.moveY (GetComponent<RectTransform>(), 100, 0.5f).setDelay(1);
		}
	}
}
