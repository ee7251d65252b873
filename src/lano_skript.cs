/*
 * Builds a physical rope in Start. Links are cloned evenly from a template between the zaciatok
 * and koniec markers, chained with HingeJoint2D, optionally pinned to objekt_zaciatok and
 * objekt_koniec, and traced by a Ferr2D path terrain that is the visible rope. While the first
 * link is on screen, Update copies the link positions into that path and rebuilds it every delta
 * seconds. The path holds one vertex per link plus one for the end, and Update writes exactly
 * those indices.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

public class lano_skript : MonoBehaviour
{
	List<GameObject> clanky = new List<GameObject>();
	Transform otyc;

	string hladina;
	int cislo_hladiny;

	Ferr2DT_PathTerrain lano_ferr;
	const float zvacsenie = 4f;

	float delta = 0.02f;
	float delta_original;
	Transform koniec_posledneho_clanku;

	public GameObject objekt_zaciatok, objekt_koniec;
	public bool ukaz_klbik_zaciatok, ukaz_klbik_koniec;
	public bool is_trigger;
	public bool znic_klbik_na_zaciatku, znic_klbik_na_konci;
	[Tooltip("1=ziadne predlzenie 2=dvojnasobne predlzenie")]
	public float offset_koeficient = 1;

	Vector2 zaciatok;
	Vector2 koniec;
	int pocet_clankov;
	GameObject vzor;
	GameObject minuly_clanok;

	void Start() 
	{
		delta_original = delta;
		lano_ferr = transform.Find("lano_ferr").GetComponent<Ferr2DT_PathTerrain>();
		hladina = GetComponent<Renderer>().sortingLayerName;
		cislo_hladiny = GetComponent<Renderer>().sortingOrder;
		otyc = transform.parent;

		vzor = transform.parent.Find("clanok_vzor").gameObject;
		vzor.SetActive(true);

		zaciatok = transform.Find("zaciatok").position;
		koniec = transform.Find("koniec").position;
		// The link count comes from the rope's x scale relative to the template's: scale 2 and
		// template 0.5 give floor(20 / 0.5) = 40 links. At least one link is needed, since later
		// code reads clanky[0].
		pocet_clankov = Mathf.FloorToInt(transform.localScale.x * 10f / vzor.transform.localScale.x);
		
		transform.GetComponent<SpriteRenderer>().enabled = false;

		for(int i = 0; i < pocet_clankov; i++)
		{
			// Fractions run from 0 up to (n-1)/n, so the first link starts at zaciatok and the
			// last starts one link short of koniec.
			float fraction = (i * 1f / pocet_clankov) * 1f;
			Vector2 clanok_poloha = Vector2.Lerp(zaciatok, koniec, fraction);

			GameObject clanok = Instantiate(vzor, clanok_poloha, transform.rotation);
			clanok.GetComponent<Renderer>().sortingLayerName = hladina;
			clanok.GetComponent<Renderer>().sortingOrder = cislo_hladiny;
			float koef = 1f;
			if(i < pocet_clankov - 1)
				koef = offset_koeficient;
			// Each link spans 1/n of the rope: 2 / 40 * 10 = 0.5, the template's own scale.
			// offset_koeficient lengthens every link except the last.
			clanok.transform.localScale = new Vector3(transform.localScale.x / pocet_clankov * 10f * koef, clanok.transform.localScale.y, clanok.transform.localScale.z);
			clanok.transform.parent = otyc;
			clanok.name = name + "_clanok" + (i + 1);
			clanok.GetComponent<Collider2D>().enabled = true;
			clanok.GetComponent<Collider2D>().isTrigger = is_trigger;
			clanky.Add(clanok);
		}

		//poprepajaj ich
		foreach(GameObject c in clanky)
		{
			//len tie nepredzadne
			if(c != clanky[0])
			{
				HingeJoint2D joint = c.AddComponent<HingeJoint2D>();
				joint.connectedBody = minuly_clanok.GetComponent<Rigidbody2D>();
			}
			minuly_clanok = c;
		}

		//prvy
		HingeJoint2D joint1 = clanky[0].AddComponent<HingeJoint2D>();
		if(objekt_zaciatok != null)
			joint1.connectedBody = objekt_zaciatok.GetComponent<Rigidbody2D>();

		//posledny
		HingeJoint2D joint2 = clanky[clanky.Count-1].AddComponent<HingeJoint2D>();
		joint2.anchor = clanky[clanky.Count-1].transform.Find("koniec").localPosition;
		if(objekt_koniec != null)
			joint2.connectedBody = objekt_koniec.GetComponent<Rigidbody2D>();

		if(ukaz_klbik_zaciatok) 
		{
			GameObject klbik = clanky[0].transform.Find("zaciatok").gameObject;
			klbik.GetComponent<SpriteRenderer>().enabled = true;
			klbik.GetComponent<Renderer>().sortingLayerName = hladina;
			klbik.GetComponent<Renderer>().sortingOrder = cislo_hladiny + clanky.Count;
			Vector3 skala = klbik.transform.parent.transform.lossyScale;
			// A zero-time scale is applied at once. Dividing by the parent's x-to-y ratio makes
			// the knob's world scale equal on both axes, each four times the parent's y.
			LeanTween.scale(klbik, new Vector3(skala.y / skala.x * zvacsenie, 1f * zvacsenie, 1), 0);
		}

		if(ukaz_klbik_koniec) 
		{
			GameObject klbik = clanky[clanky.Count-1].transform.Find("koniec").gameObject;
			klbik.GetComponent<SpriteRenderer>().enabled = true;
			klbik.GetComponent<Renderer>().sortingLayerName = hladina;
			klbik.GetComponent<Renderer>().sortingOrder = cislo_hladiny + clanky.Count;
			Vector3 skala = klbik.transform.parent.transform.lossyScale;
			LeanTween.scale(klbik, new Vector3(skala.y / skala.x * zvacsenie, 1f * zvacsenie, 1), 0);
		}

		Destroy(vzor);

		//zober ferra a zatlac ho na poz 0, 0, 0
		lano_ferr.transform.parent = transform.parent;//zober na otyc a tu neskor potom nastav na 0
		lano_ferr.transform.position = Vector3.zero;
		lano_ferr.transform.rotation = Quaternion.Euler(Vector3.zero);
		lano_ferr.transform.localScale = Vector3.one;
		lano_ferr.ClearPoints();
		foreach(GameObject c in clanky)
		{
			lano_ferr.AddPoint(c.transform.position - lano_ferr.transform.position * 0f, -1);
		}
		// This extra vertex at koniec gives the path n + 1 points, which matches the indices
		// Update writes.
		lano_ferr.AddPoint(koniec - (Vector2)lano_ferr.transform.position, -1);

		koniec_posledneho_clanku = clanky.Last().transform.Find("koniec");

		if(znic_klbik_na_zaciatku)
			Destroy(joint1);

		if(znic_klbik_na_konci)
			Destroy(joint2);
	}

	void Update() 
	{
		if(!_moje.on_screen(clanky[0].transform, 10))
			return;

		delta -= Time.deltaTime;
		if(delta < 0)
		{
			delta = delta_original;
			int p = 0;
			foreach(GameObject c in clanky)
			{
				lano_ferr.Path.pathVerts[p] = c.transform.position - lano_ferr.transform.localPosition * 0f;
				p++;
			}
			// Index n, the extra vertex, follows the moving end of the last link rather than the
			// fixed koniec.
			lano_ferr.Path.pathVerts[p] = koniec_posledneho_clanku.position - lano_ferr.transform.localPosition * 0f;
			lano_ferr.Build(true);
		}
	}
}
