using UnityEngine;

//na objekte pasazieri vedla auta - pankovia vo vnutri su neaktivni alebo zmrznuti, az kym nevystupia
public class pasazieri_skript : MonoBehaviour
{
	public void vypusti_pasazierov(bool vyhodit)
	{
		Transform pankovia = GameObject.Find("pankovia").transform;
		policecar_skript policajne_auto = transform.parent.GetComponentInChildren<policecar_skript>();
		Transform karo = transform.parent.GetComponentInChildren<auto_skript>(true) != null ? transform.parent.GetComponentInChildren<auto_skript>(true).transform : null;

		foreach (Transform pasazier in transform)
		{
			pasazier.parent = pankovia;
			pasazier.gameObject.SetActive(true);
			nastav_panka_skript nastavenie = pasazier.GetComponent<nastav_panka_skript>();
			if (nastavenie != null && nastavenie.zmrznuty) nastavenie.odmrzni();
			if (policajne_auto != null && karo != null) pasazier.GetComponent<panko_controller>().policecar_karo = karo.gameObject;
			if (vyhodit) pasazier.GetComponent<Rigidbody2D>().velocity = new Vector2(Random.Range(-4f, 4f), Random.Range(6f, 10f));
		}
	}
}
