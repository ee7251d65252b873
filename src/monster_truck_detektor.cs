/*
 * A trigger on the monster truck that takes rex_ubytok_zivota from trex health on contact. No
 * damage is done if monster_truck_skript is ochromeny or trex is playing dino_falling. After trex
 * dies, FixedUpdate sets ochromeny while the body is within 2 units horizontally and brakes it,
 * which also blocks further damage.
 */
using UnityEngine;

public class monster_truck_detektor : MonoBehaviour
{
	GameObject rex;
	dino_controller dc;
	auto_skript auto_skript;
	monster_truck_skript monster_truck_skript;
	Rigidbody2D karo;
	// Use this for initialization
	void Start ()
	{
		rex=GameObject.Find("trex").gameObject;
        dc = rex.GetComponent<dino_controller>();
		// The truck script is found three levels up and the body two levels up, so this detector
		// must sit at exactly that depth.
		auto_skript=transform.parent.parent.parent.GetComponent<auto_skript>();
		monster_truck_skript=transform.parent.parent.parent.GetComponent<monster_truck_skript>();
		karo=transform.parent.parent.GetComponent<Rigidbody2D>();
	}
	
	bool monster_truck_zastaveny_na_koci;
	void FixedUpdate ()
	{
		if(dc.zivot<=0) 
		{
			if(Mathf.Abs(karo.transform.position.x-rex.transform.position.x)<2f)
			{
				monster_truck_zastaveny_na_koci=true;
				monster_truck_skript.ochromeny=true;
				// This multiplication runs every fixed step, so speed falls off quickly. After 10
				// steps about 35% remains, since 0.9 to the tenth power is about 0.35.
				karo.velocity*=0.9f;
			}
			else
				monster_truck_skript.ochromeny=false;
		}
	}
	public float monster_truck_ubytok_zivota=10f;
	public float rex_ubytok_zivota=20f;
	void OnTriggerEnter2D(Collider2D other)
	{

		if(other.gameObject.name=="trex")
		{
		
		if(!monster_truck_skript.ochromeny)
		{
			// This branch is empty, so contact does nothing while trex is falling.
			if(dc.anim_isplaying("dino_falling")&&!monster_truck_skript.ochromeny)
			{
			}
			else			
			{
				if(dc!=null)
				{
					dc.zivot-=rex_ubytok_zivota;
					dc.rex_bolest();
				} 
			}
		}
		}
	}
}
