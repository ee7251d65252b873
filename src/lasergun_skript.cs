/*
 * Aims and fires the trex's lasergun. LateUpdate turns the barrel toward the kukatko target.
 * Update decides whether firing is blocked, and nastav_strielanie adds up the time the button is
 * held, fires from three muzzles in turn and reports the ammo count to dino_controller.
 */
using UnityEngine;

public class lasergun_skript : MonoBehaviour
{
	Transform hlaven, ustie1, ustie2, ustie3, muzzle1, muzzle2, muzzle3;
	Transform kukatko;
	float beta;
	bool facing_right;
	dino_controller dino_controller;
	vytvor_strely_skript strely_skript;
	float cas_vystrelu;
	bool strielanie;
	Rigidbody2D trex_rb;
	PlaySound ps;
	float kadencia = 0.08f;
	int cislo_ustia = 1;
	Transform kukatko2;
	_ovladanie _ovladanie;


	void Start() 
	{
		hlaven = transform.Find("hlaven");
		muzzle1 = hlaven.Find("muzzle1");
		muzzle2 = hlaven.Find("muzzle2");
		muzzle3 = hlaven.Find("muzzle3");
		muzzle1.GetComponent<SpriteRenderer>().enabled = false;
		muzzle2.GetComponent<SpriteRenderer>().enabled = false;
		muzzle3.GetComponent<SpriteRenderer>().enabled = false;
		ustie1 = hlaven.Find("ustie1");
		ustie2 = hlaven.Find("ustie2");
		ustie3 = hlaven.Find("ustie3");
		//prvotny target je kukatko
		kukatko = GameObject.Find("kukatko").transform;
		kukatko2 = kukatko;
		//zavolaj dino kontroler
		dino_controller = GameObject.Find("trex").GetComponent<dino_controller>();
		//vytvárač striel
		strely_skript = GameObject.Find("strely").GetComponent<vytvor_strely_skript>();
		trex_rb = GameObject.Find("trex").GetComponent<Rigidbody2D>();
		ps = GameObject.Find("trex/gramec").GetComponent<PlaySound>();
		_ovladanie = GameObject.Find("Canvas/ovladanie").GetComponent<_ovladanie>();
	}

	void Update()
	{
		//ak je strielanie zakazane tak nic
		if(dino_controller.strielanie_zakazane())
		{
			return;
		}

		//nedovolím strielať ak sa udiali niektoré situácie:
		//pri zjedani
		if(dino_controller.nieco_pri_hube() && !strielanie && dino_controller.trvanie_otvorenia_huby < 0.4f)
			return;
		
		nastav_strielanie();
	}

	void LateUpdate() 
	{
		// Aims at the eye when the trex is dead, or when strop_y is set and the crosshair is more
		// than 3 units above the trex.
		if(dino_controller.zivot <= 0 || (dino_controller.strop_y != 0 && kukatko.position.y > trex_rb.transform.position.y + 3))
			kukatko2 = dino_controller.oko.transform;
		else
			kukatko2 = kukatko;

		//vypočítaj si uhol
		beta = Mathf.Atan2(kukatko2.position.y - hlaven.position.y, kukatko2.position.x - hlaven.position.x);
		beta *= Mathf.Rad2Deg;
		//facing right
		facing_right = dino_controller.facing_right;
		// When facing left, 180 degrees is added: a target up and to the left, atan2(1, -1) = 135,
		// becomes 315.
		if(!facing_right)
			beta += 180;
		hlaven.rotation = Quaternion.Euler(0, 0, beta);

		//vráť targetovanie kukatku ak mi to zomrelo
		if(dino_controller.zivot <= 0)
			kukatko = dino_controller.oko.transform;
	}

	void nastav_strielanie()
	{
		strielanie = false;
		//strielaj ak bolo stlacene tlacitko
		if(_ovladanie.btn02_down)
		{
			if(!dino_controller.faza_nabijania && !_game.well_done_vybehlo && !_game.failed_vybehlo && dino_controller.trvanie_otvorenia_huby > 0.1f)
				strielanie = true;
		}

		//ak zbran nie je lasergun tak nestrielaj
		if(dino_controller.zbran_rex != "lasergun")
			strielanie = false;
		
		if(strielanie)
			cas_vystrelu += Time.deltaTime;
		else
			cas_vystrelu = 0;
		//generovanie striel
		
		if(cas_vystrelu > kadencia)
		{
			cas_vystrelu = 0;
			Transform ustie = ustie1;
			Transform muzzle = muzzle1;
			if(cislo_ustia == 2)
			{
				ustie = ustie2;
				muzzle = muzzle2;
			}
			if(cislo_ustia == 3)
			{
				ustie = ustie3;
				muzzle = muzzle3;
			}

			ps.zahraj_shot("strela_laser01");
			strely_skript.vypusti_strelu(ustie.gameObject, 12, true, trex_rb.velocity, 1f);
			dino_controller.pocet_striel_lasergun--;
			dino_controller.zapis_pocet_striel("lasergun", dino_controller.pocet_striel_lasergun);

			//gun oheň - zobraz a nechaj vyblednut
			muzzle.GetComponent<SpriteRenderer>().enabled = true;
			// Cancelling stops an earlier fade on this muzzle. After each fade the muzzle is
			// hidden and its alpha reset to 1, so the next flash starts opaque.
			LeanTween.cancel(muzzle.gameObject);
			LeanTween.alpha(muzzle.gameObject, 0f, 0.1f).setOnComplete(() =>
			{
				muzzle.GetComponent<SpriteRenderer>().enabled = false;
				LeanTween.alpha(muzzle.gameObject, 1f, 0);
			});
			cislo_ustia++;
			if(cislo_ustia > 3)
				cislo_ustia = 1;
		}

		
	}
}
