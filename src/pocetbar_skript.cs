using UnityEngine.UI;
using UnityEngine;

public class pocetbar_skript : MonoBehaviour {

	[HideInInspector]
	public int pocet = 5;
	int pocet_zaloha;
	int original_pocet;
	
	void Start () {
		// The count at Start is kept so the backgrounds stay at the starting size while pocet
		// later shrinks.
		original_pocet = pocet;
		nastav_polozky();
	}

	//nastav polozky podla velkosti - skryje prebytocni alebo vypne p…ebytocni
	public void nastav_polozky(){	

		//kukaj kludne do nastavenej hodnoty, v gui uz je nastavena
		int i=0;
		int j=0;
		
		//nastav objekty pre polozky - skry tie x, ktore su menej ako pocet
		foreach (Transform t in transform){
			// Children are counted in hierarchy order, so the first pocet "polozka" children stay
			// visible and the rest are hidden.
			if (t.name.IndexOf("polozka")>-1){
					if (i<pocet){
						t.gameObject.SetActive(true);
					}else{
						t.gameObject.SetActive(false);
					}
					i++;
			}
			if (t.name.IndexOf("podklad")>-1){				
					if (j<original_pocet){
						t.gameObject.SetActive(true);
					}else{
						t.gameObject.SetActive(false);
					}
					j++;
			}			
		}						
	}
	
	void FixedUpdate(){
		pocet_zaloha = pocet;
	}

}
