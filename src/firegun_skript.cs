/*
 * Fires firegun shots from this transform while the left mouse button is held, huba_otvorena
 * plays, the trex holds the firegun, and neither end screen has appeared. cas_vystrelu paces
 * shots, and each shot lowers and saves the firegun ammo count. cas_ohna is nonzero while firing,
 * so nitro_loop is started on the first firing frame and stopped once when firing ends.
 */
using UnityEngine;

public class firegun_skript : MonoBehaviour
{
	Transform ustie;
	Transform kukatko;
	float beta;
	bool facing_right;
	dino_controller dino_controller;
	vytvor_strely_skript strely_skript;
	float cas_vystrelu;
	float cas_ohna;
	float kadencia = 0.05f;
	bool strielanie;

	Rigidbody2D trex_rb;
	PlaySound ps;

	void Start()
	{
		ustie = transform;
		kukatko = GameObject.Find("kukatko").transform;
		dino_controller = GameObject.Find("trex").GetComponent<dino_controller>();
		strely_skript = GameObject.Find("strely").GetComponent<vytvor_strely_skript>();
		trex_rb = GameObject.Find("trex").GetComponent<Rigidbody2D>();
		ps = GameObject.Find("trex/gramec").GetComponent<PlaySound>();

	}

	void Update()
	{

		if (dino_controller.strielanie_zakazane() == true)
		{
			if (cas_ohna > 0)
			{
				ps.zastav("nitro_loop");
			}
			cas_vystrelu = 0;
			cas_ohna = 0;
			return;
		}

		// Something at the mouth takes priority over a fresh press during the first 0.4 s of the
		// mouth being open. In that case the firing state is left unchanged for that frame.
		if (dino_controller.nieco_pri_hube() == true && strielanie == false && dino_controller.trvanie_otvorenia_huby<0.4f)
		{
			return;
		}

		nastav_strielanie();
	}

	void nastav_strielanie()
	{

		if (Input.GetMouseButton(0) && dino_controller.faza_nabijania == false && dino_controller.anim_huba_isplaying("huba_otvorena") && _game.well_done_vybehlo == false && _game.failed_vybehlo==false)		{
			strielanie = true;
		} else
		{
			strielanie = false;
		}

		if (dino_controller.zbran_rex != "firegun")
		{
			strielanie = false;
		}

		if (strielanie == true)
		{
			if(cas_ohna == 0)
			{
				ps.zahraj("nitro_loop");
			}

			cas_vystrelu += Time.deltaTime;
			cas_ohna += Time.deltaTime;
		}
		else
		{
			if (cas_ohna > 0)
			{
				ps.zastav("nitro_loop");
			}

			cas_vystrelu = 0;
			cas_ohna = 0;

		}

		// With a 0.02 s frame, the held time reaches 0.02, 0.04 and then 0.06, which passes 0.05
		// and fires on the third frame. The reset to 0 allows at most one shot per frame.
		if (cas_vystrelu > kadencia)
		{
			cas_vystrelu = 0;
			strely_skript.vypusti_strelu(ustie.gameObject, 13, true, trex_rb.velocity, 1);

			dino_controller.pocet_striel_firegun --;
			dino_controller.zapis_pocet_striel("firegun", dino_controller.pocet_striel_firegun);

		}
	}
}
