/*
 * Records what is in reach of the mouth trigger by sorting entering colliders, by substrings of
 * their names, into three slots: panko_na_zozratie, predmet_na_zozratie and predmet_na_kusnutie.
 * Each slot keeps only the last matching object. A slot is cleared when the object it holds
 * leaves, and _moje.refresni_collider is then called with this object's own collider.
 */
using UnityEngine;

public class dotyk_huba : MonoBehaviour
{

	public GameObject panko_na_zozratie;
	public GameObject predmet_na_zozratie;
	public GameObject predmet_na_kusnutie;

	private void OnTriggerEnter2D(Collider2D other)
	{

		if (other.name.IndexOf("panko") > -1)
		{
			panko_na_zozratie = other.gameObject;
		}

		// A torso with target_skript fills the panko slot with its target object, not with the
		// torso itself, so its exit is handled by the separate torso check in OnTriggerExit2D.
		if (other.name.IndexOf("torso_ragdoll") > -1 && other.gameObject.GetComponent<target_skript>() != null)
		{
			panko_na_zozratie = other.gameObject.GetComponent<target_skript>().target.gameObject;
		}

		if (other.name.IndexOf("_na_zozratie") > -1)
		{
			predmet_na_zozratie = other.gameObject;
		}

		// Car bodies are sorted by the parent's auto_skript: kamion false fills
		// predmet_na_zozratie, kamion true fills predmet_na_kusnutie, and nekusnutelne true fills
		// neither.
		if (other.name.IndexOf("karoseria") > -1 && other.transform.parent.GetComponent<auto_skript>().kamion==false && other.transform.parent.GetComponent<auto_skript>().nekusnutelne==false)
		{
			predmet_na_zozratie = other.gameObject;
		}

		if (other.name.IndexOf("karoseria") > -1 && other.transform.parent.GetComponent<auto_skript>().kamion==true && other.transform.parent.GetComponent<auto_skript>().nekusnutelne==false)
		{
			predmet_na_kusnutie = other.gameObject;
		}

		if (other.name.IndexOf("sud_plechovy") > -1)
		{
			predmet_na_zozratie = other.gameObject;
		}

		if (other.name.IndexOf("bedna_drevena") > -1 || other.name.IndexOf("sud_dreveny") > -1 || other.name.IndexOf("kusavka") > -1 || other.name.IndexOf("nabytok") > -1)
		{
			predmet_na_kusnutie = other.gameObject;
		}

		if (other.name.IndexOf("ammobox_") > -1)
		{
			predmet_na_zozratie = other.gameObject;
		}

		if (other.name.IndexOf("raketa0") > -1 && other.GetComponent<raketa_skript>().moja_strela==false)
		{
			predmet_na_zozratie = other.gameObject;
		}

		
	}

	void OnTriggerExit2D(Collider2D other)
	{
		if (other.gameObject == panko_na_zozratie)
		{
			panko_na_zozratie = null;
			_moje.refresni_collider(GetComponent<Collider2D>());
		}

		// This check is needed because the panko slot holds the torso's target, not the torso, so
		// the equality check above does not match when the torso leaves.
		if (other.name.IndexOf("torso_ragdoll") > -1 && other.gameObject.GetComponent<target_skript>() != null)
		{
			panko_na_zozratie = null;
			_moje.refresni_collider(GetComponent<Collider2D>());
		}

		if (other.gameObject == predmet_na_zozratie)
		{
			predmet_na_zozratie = null;
			_moje.refresni_collider(GetComponent<Collider2D>());
		}

		if (other.gameObject == predmet_na_kusnutie)
		{
			predmet_na_kusnutie = null;
			_moje.refresni_collider(GetComponent<Collider2D>());
		}
	}
}
