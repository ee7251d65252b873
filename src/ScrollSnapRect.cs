using UnityEngine;

//strankovanie leveliek - kazde dieta obsahu je jedna strana, sipky podla strany
public class ScrollSnapRect : MonoBehaviour
{
	public RectTransform obsah;
	public GameObject sipka_vlavo;
	public GameObject sipka_vpravo;
	public float sirka_strany = 1280f;
	[HideInInspector] public int strana;

	public int pocet_stran()
	{
		return Mathf.Max(1, obsah.childCount);
	}

	public void SetPage(int cislo)
	{
		// Clamped to 0..count-1, and count is at least 1, so empty content stays on page 0. At a
		// width of 1280, page 2 puts the content at x = -2560.
		strana = Mathf.Clamp(cislo, 0, pocet_stran() - 1);
		obsah.anchoredPosition = new Vector2(-strana * sirka_strany, obsah.anchoredPosition.y);
	}

	public void nastav_sipky()
	{
		if (sipka_vlavo != null) sipka_vlavo.SetActive(strana > 0);
		if (sipka_vpravo != null) sipka_vpravo.SetActive(strana < pocet_stran() - 1);
	}

	//klik na sipku: -1 vlavo, 1 vpravo
	public void posun(int smer)
	{
		SetPage(strana + smer);
		nastav_sipky();
	}
}
