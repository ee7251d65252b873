/*
 * Feeds the linked auto_skript health into the sibling bar3_skript every frame, showing zero when
 * nothing is linked; if a vehicle is linked, Start also slides the bar and the star icons into
 * view.
 */
using UnityEngine;

public class boss_bar_skript : MonoBehaviour {

	public auto_skript auto_skript;
	bar3_skript bs;

	// Use this for initialization
	void Start () {
		bs = GetComponent<bar3_skript>();

		RectTransform hviezdicky = transform.parent.Find("hviezdicky").GetComponent<RectTransform>();

		if(auto_skript != null){
			LeanTween.moveY(GetComponent<RectTransform>(), -42.8f, 1);
			LeanTween.moveY(hviezdicky, -45, 1.3f);
				   
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (auto_skript != null){
			bs.hodnota = auto_skript.zivot;
		} else {
			bs.hodnota = 0;
		}
	}
}
