/*
 * Carries a single public flag, moznost_zakusnut, and its update methods do nothing.
 */
using UnityEngine;

public class predmet_vlastnosti : MonoBehaviour {

	public bool moznost_zakusnut = false;

	void Start () {
	}

	void FixedUpdate () {
	}

}
