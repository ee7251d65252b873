using UnityEngine;

public class ammobox_skript : MonoBehaviour {


	/// <summary>
	/// The default 3 applies only when the inspector doesn't override it.
	/// </summary>
	public int pocet_nabojov = 3;
	// Use this for initialization
	void Start () {
		


	}


}
