/*
 * Keeps a group of passengers moving with a car body and releases them when asked. Start finds the
 * sibling car script (inactive ones too), takes its "karoseria" child and records the offset to
 * it. LateUpdate then reapplies that offset after the car has moved in the frame.
 * vypusti_pasazierov moves every child under the "pankovia" object, activates and unfreezes it,
 * and can fling it upward.
 */
using UnityEngine;

//na objekte pasazieri vedla auta - pankovia vo vnutri su neaktivni alebo zmrznuti, az kym nevystupia
public class pasazieri_skript : MonoBehaviour
{
	Transform karo;
	Vector3 odstup;

	void Start()
	{
		auto_skript auto = transform.parent.GetComponentInChildren<auto_skript>(true);
		if (auto != null) karo = auto.transform.Find("karoseria");
		if (karo != null) odstup = transform.position - karo.position;
	}

	//pasazieri sa vezu v aute
	void LateUpdate()
	{
		if (karo != null) transform.position = karo.position + odstup;
	}

	public void vypusti_pasazierov(bool vyhodit)
	{
		Transform pankovia = GameObject.Find("pankovia").transform;
		policecar_skript policajne_auto = transform.parent.GetComponentInChildren<policecar_skript>();

		// The loop runs backwards because each reparented child leaves this transform and
		// childCount shrinks.
		for (int i = transform.childCount - 1; i >= 0; i--)
		{
			Transform pasazier = transform.GetChild(i);
			pasazier.parent = pankovia;
			pasazier.gameObject.SetActive(true);
			nastav_panka_skript nastavenie = pasazier.GetComponent<nastav_panka_skript>();
			if (nastavenie != null && nastavenie.zmrznuty) nastavenie.odmrzni();
			if (policajne_auto != null && karo != null) pasazier.GetComponent<panko_controller>().policecar_karo = karo.gameObject;
			if (vyhodit) pasazier.GetComponent<Rigidbody2D>().velocity = new Vector2(Random.Range(-4f, 4f), Random.Range(6f, 10f));
		}
	}
}
