using System.Collections.Generic;
using UnityEngine;

//na objekte pankovia - rozostavi ozbrojenych pankov od rexa, aby sa navzajom nestrielali
public class zoradovac_pankov : MonoBehaviour
{
	public List<GameObject> pankovia = new List<GameObject>();
	public float vzd_najmensia = 4f;
	public float rozostup = 1.5f;
	public float sirka_pasma = 1f;

	public void nastav_vzdialenosti(GameObject panko)
	{
		// Destroyed pankovia compare equal to null in Unity and are dropped here.
		pankovia.RemoveAll(p => p == null);
		Transform rex = GameObject.Find("trex").transform.Find("trex_anim/hips/spine/neck/head/mieritko"); //panko_controller meria vzdialenost od mieritka
		float vzd = panko.transform.position.x - rex.position.x;

		//poradie = kolko ozbrojenych pankov na tej istej strane stoji blizsie k rexovi
		int poradie = 0;
		foreach (GameObject iny in pankovia)
		{
			if (iny == panko || !iny.activeInHierarchy || iny.GetComponent<nastav_panka_skript>().typ_zbran == 0) continue;
			float vzd_iny = iny.transform.position.x - rex.position.x;
			// Mathf.Sign(0) is 1, so a panko level with the mieritko counts as being on the right.
			if (Mathf.Sign(vzd_iny) == Mathf.Sign(vzd) && Mathf.Abs(vzd_iny) < Mathf.Abs(vzd)) poradie++;
		}

		panko_controller pc = panko.GetComponent<panko_controller>();
		// With two nearer armed pankovia, vzd_min is 4 + 2 × 1.5 = 7 and vzd_max is 8.
		pc.vzd_min = vzd_najmensia + poradie * rozostup;
		pc.vzd_max = pc.vzd_min + sirka_pasma;
	}
}
