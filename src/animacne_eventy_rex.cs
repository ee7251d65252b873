/*
 * Animation-event receivers for a rig: Start must resolve the sound player, dust template and toe
 * IK before events fire; landing spawns dust at the toe and shakes the camera with intensity 1.
 */
using UnityEngine;

public class animacne_eventy_rex : MonoBehaviour {
	private PlaySound ps;

	private GameObject prach_vzor;

	private Transform r_foot_ik;


	// Use this for initialization
	void Start () {
		ps = transform.parent.Find("gramec").GetComponent<PlaySound>();

		prach_vzor =  GameObject.Find("zdroje").transform.Find ("prach_vzor").gameObject;
		r_foot_ik = transform.Find ("iks/r_foot_ik/r_toes_ik");

	}



	public void zahraj_shoot (string zvuk) {

		ps.zahraj_shot (zvuk);
	}
	//podla eventu touch foot IK
	public void vytvor_prach_landing() {
		GameObject prach = GameObject.Instantiate (prach_vzor, r_foot_ik.position, Quaternion.Euler(Vector3.zero));

		prach.SetActive (true);
		_moje.zatras (1);

	}


}
