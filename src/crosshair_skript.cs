/*
 * The first time the object comes on screen, the cross image slides to the centre and fades out
 * after 4 seconds; ukazany keeps this from running again.
 */
using UnityEngine;

public class crosshair_skript : MonoBehaviour {

	bool ukazany;
	GameObject cross;

	void Start () {
		cross = transform.Find("cross_obr").gameObject;
	}
	
	void FixedUpdate () {
		//kontrola ci je objekt na obrazovke
		if(!ukazany && _moje.on_screen(transform, -2)){
			ukazany = true;
			//efekt:
			LeanTween.moveLocal(cross, Vector2.zero, 0.9f).setEase(LeanTweenType.easeOutCirc);
			LeanTween.alpha(cross, 0, 1.5f).setDelay(4);
		}
	}
}
