using UnityEngine;

public class maso_skript : MonoBehaviour {

	// odkaz na skumavku v ktorej je maso
	public Rigidbody2D skumavka = null;

	bool maso_v_skumavke = true;

	// Use this for initialization
	void Start () {
		Animation animacia = transform.Find ("maso_anim").GetComponent <Animation> ();

		GetComponent<SpriteRenderer> ().enabled = false;

		if (skumavka != null) {
			animacia.enabled = true;

			// nastav random offset
			animacia ["maso_plavajuce"].time = Random.Range (0, 5f);

			GetComponent<Rigidbody2D> ().simulated = false;
		} else {
			animacia.enabled = false;

			GetComponent<Rigidbody2D> ().simulated = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// A destroyed skumavka compares equal to null in Unity. The meat is then released once,
		// and maso_v_skumavke stops this repeating every frame.
		if (skumavka == null && maso_v_skumavke) {
			maso_v_skumavke = false;

			GetComponent<Rigidbody2D> ().simulated = true;
			SpriteRenderer deti = transform.Find ("maso_anim").GetComponent <SpriteRenderer> ();
			deti.GetComponent<Animation> ().enabled = false;
			deti.sortingLayerName = "poda";

			transform.Find ("maso_snd").gameObject.SetActive (true);
		}
	}
}
