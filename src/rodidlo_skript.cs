/*
 * Spawns copies of children after an initial pause of pauza_na_zaciatku seconds. From then on,
 * every frekvencia seconds while the trex's health is above 0, it clones each child at that
 * child's position, puts the clone under "bordel" and activates it.
 */
using UnityEngine;

public class rodidlo_skript : MonoBehaviour {

	float frekvencia_original;
	public float pauza_na_zaciatku = 5;
	public float frekvencia = 5;
	float cas_existencie = 0f;
	dino_controller dc;
	
	void Start () {
		frekvencia_original = frekvencia;
		dc = GameObject.Find("trex").GetComponent<dino_controller>();
	}
	
	void Update () {
		//inkrementuj cas existencie
		cas_existencie += Time.deltaTime;
		
		//prvy cas nerob nic - spi
		if (cas_existencie < pauza_na_zaciatku) {return;}
		
		//dekrementuj a prid raky
		frekvencia-=Time.deltaTime;
		
		// The countdown only starts after the pause, so with the defaults the first batch appears
		// at about 10 s and later ones every 5 s.
		if (frekvencia < 0 && dc.zivot > 0){
			frekvencia = frekvencia_original;
			porod();
		}
	}
	
	void porod(){
		foreach (Transform dieta in transform){	
			//skloni kopiu
			GameObject kopia = Instantiate(dieta.gameObject, dieta.position, dieta.rotation);
			kopia.transform.parent = GameObject.Find("bordel").transform;
			kopia.SetActive(true);
		}
	}

}
