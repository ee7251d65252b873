/*
 * Holds the trex's eating effects: sounds from the trex's gramec PlaySound and three blood
 * particle systems under bordel, chosen by dino_controller.typ_zradla. akcia01 and akcia02 pick
 * the effects for two steps of eating. A food type other than metal or krv plays nothing.
 */
using UnityEngine;

public class krv_huba_skript : MonoBehaviour 
{
	ParticleSystem blood1, blood2, blood3;
	PlaySound ps;
	dino_controller dc;

	void Start()
	{
		ps = GameObject.Find("trex/gramec").GetComponent<PlaySound>();
		dc = GameObject.Find("trex").GetComponent<dino_controller>();
		//	aby fx boli vytvorene uz
		LeanTween.delayedCall(0.05f, () =>
		{
			blood1 = GameObject.Find("bordel/blood1").GetComponent<ParticleSystem>();
			blood2 = GameObject.Find("bordel/blood2").GetComponent<ParticleSystem>();
			blood3 = GameObject.Find("bordel/blood3").GetComponent<ParticleSystem>();
		});
	}

	public void zapni_blood1()
	{
		blood1.Play();
	}

	public void zapni_blood2()
	{
		blood2.Play();
	}

	public void zapni_blood3()
	{
		blood3.Play();
	}

	public void zahraj_maso()
	{
		int x = _moje.random_range(1, 3);
		if(x == 1)
			ps.zahraj_shot("maso01");
		if(x == 2)
			ps.zahraj_shot("maso02");
		if(x == 3)
			ps.zahraj_shot("maso03");
	}

	public void zahraj_hlt_rex01()
	{
		ps.zahraj_shot("hlt_rex01");
	}

	/// <summary>
	/// Plays two metal sounds at once, then again after 0.2 and 0.4 seconds, each pair in a
	/// different order.
	/// </summary>
	public void zahraj_metal_crash()
	{
		ps.zahraj_shot("metal01");
		ps.zahraj_shot("metal02");
		LeanTween.delayedCall(0.2f, () =>
		{
			ps.zahraj_shot("metal02");
			ps.zahraj_shot("metal03");
		});
		LeanTween.delayedCall(0.4f, () =>
		{
			ps.zahraj_shot("metal03");
			ps.zahraj_shot("metal01");
		});
	}

	public void akcia01()
	{
		//rozdiel medzi zradlom 
		if(dc.typ_zradla == "metal")
			zahraj_metal_crash();
		if(dc.typ_zradla == "krv")
		{
			zahraj_maso();
			zapni_blood1();
		}
	}

	public void akcia02()
	{
		if(dc.typ_zradla == "metal")
			zahraj_hlt_rex01();
		if(dc.typ_zradla == "krv")
		{
			zahraj_hlt_rex01();
			zapni_blood2();
		}
	}

	public void deaktivuj_predmet_zradlo()
	{
		GameObject.Find("trex").GetComponent<dino_controller>().deaktivuj_predmet_zradlo();
	}
}
