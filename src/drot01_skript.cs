/*
 * When sprngni is called, the second path vertex of the Ferr2DT_PathTerrain is tweened from stred
 * to its start position plus a random vertical shift of up to 0.4 either way. The tween runs for 4
 * to 6 seconds with an elastic ease and rebuilds the terrain on every update. faza_sprngnutia
 * blocks a new run until the current one completes, and stred then takes the reached position.
 */
using UnityEngine;

public class drot01_skript : MonoBehaviour {

	Vector2 stred;
	Vector2 poloha_original;
	Transform trex;

	void Start () {
		stred = GetComponent<Ferr2DT_PathTerrain>().Path.pathVerts[1];
		poloha_original = stred;
		trex = GameObject.Find ("trex").transform;
	}

	bool faza_sprngnutia;

	void sprngni()
	{
		if (faza_sprngnutia == true) return;
					Vector2 vertical_vektor = Vector2.up * Random.Range (-1f, 1f) * .4f;
					float cas = Random.Range (4f, 6f);

		faza_sprngnutia = true;
		LeanTween.value(gameObject, stred, poloha_original + vertical_vektor, cas)
		.setOnUpdate ((Vector2 val) => {
						
			GetComponent<Ferr2DT_PathTerrain> ().Path.pathVerts [1] = val;
			GetComponent<Ferr2DT_PathTerrain> ().Build (true);

		}).setEaseOutElastic().setOnComplete(()=>{
			faza_sprngnutia = false;
			stred = GetComponent<Ferr2DT_PathTerrain>().Path.pathVerts[1];
		});
				}

	}
