/*
 * Runs a two-stage reaction to the sibling auto_skript's zivot. Below 100 the cabin lowers and the
 * crane operator rises; below 60 the operator is unfrozen and pushed loose, and zivot is set to 0.
 * The two flags make each stage run only once.
 */
using UnityEngine;

public class kabika_zeriav_skript : MonoBehaviour 
{
	bool kabinka_posunuta, zeriavnik_mrtvy;
	GameObject zeriavnik;
	PlaySound ps;

	void Start()
	{
		zeriavnik = GameObject.Find("objekty/pankovia/panko_zeriavnik");
		ps = GameObject.Find("trex/gramec").GetComponent<PlaySound>();
	}

	void Update() 
	{
		float zivot = GetComponent<auto_skript>().zivot;
		if(zivot < 100 && !kabinka_posunuta)
		{
			kabinka_posunuta = true;
			ps.zahraj_shot("elevator_start");
			LeanTween.moveLocalY(gameObject, -13.38f, 1.5f).setOnComplete(() =>
			{
				ps.zahraj_shot("elevator_stop");
			});
			LeanTween.moveLocalY(zeriavnik, 5.133f, 1.5f);
		}
		//zeriav
		if(zivot < 60 && !zeriavnik_mrtvy)
		{
			// Stops the operator's rising tween so it does not fight the push applied below.
			LeanTween.cancel(zeriavnik);
			zeriavnik_mrtvy = true;
			zeriavnik.GetComponent<nastav_panka_skript>().odmrzni();
			zeriavnik.GetComponent<Rigidbody2D>().AddForce(new Vector2(-200, 200));
			GetComponent<auto_skript>().zivot = 0;
			ps.zastav("elevator_start");
			ps.zastav("elevator_stop");
		}
	}
}
