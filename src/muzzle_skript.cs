/*
 * Makes a muzzle flash flicker. Every rychlost_animacie seconds it sets rotation to the parent's
 * angle plus a random offset of up to max_uhol. It also scales each axis of the starting scale by
 * its own random factor between min_velkost and max_velkost, and sets a random alpha. The
 * LeanTween calls use zero duration, so each change applies at once.
 */
using UnityEngine;

public class muzzle_skript : MonoBehaviour
{
	float casovac=0f;
	float skala_x;
	float skala_y;
	float uhol_pov;
	public float rychlost_animacie=0.1f;
	public float min_velkost=0.5f;
	public float max_velkost=1.5f;
	public float min_alpha=0.5f;
	public float max_alpha=1.0f;
	public float max_uhol=20f;
	SpriteRenderer sp;
	// Use this for initialization
	void Start ()
	{
		// Multiplying by zero makes uhol_pov always 0, so the random offset is centred on the
		// parent angle alone.
		uhol_pov=transform.rotation.eulerAngles.z*0;
		skala_x=transform.localScale.x;
		skala_y=transform.localScale.y;

		sp=GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		casovac+=Time.deltaTime;
		if(casovac>rychlost_animacie)
		{
			prekresli();
			casovac=0;
		}
	}

	void prekresli()
	{

		float z=transform.parent.rotation.eulerAngles.z;

		float novy_uhol=Random.Range(uhol_pov-max_uhol,uhol_pov+max_uhol)+z;
		LeanTween.rotateZ(gameObject,novy_uhol,0f);

		float r_x=Random.Range(min_velkost,max_velkost);
		float r_y=Random.Range(min_velkost,max_velkost);
		// For example, a starting scale of 1 with factors 0.5 and 1.5 gives a 0.5 by 1.5 flash.
		LeanTween.scale(gameObject,new Vector3(skala_x*r_x,skala_y*r_y,1),0f);

		float nova_alpha=Random.Range(min_alpha,max_alpha);
		LeanTween.alpha(gameObject,nova_alpha,0f);
		
	}
}
