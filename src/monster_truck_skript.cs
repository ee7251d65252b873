/*
 * Drives an enemy monster truck body. It stays idle until trex comes within min_vzd_x
 * horizontally. After that it pushes the body toward minus smer, and flips direction and sprite
 * once trex is 20 units behind it. Every 2 s it can drop a copy of its bomba02 child, but only if
 * trex is alive and 4 to 20 units behind it. Engine pitch follows speed, and a torque pulls the
 * tilt back toward upright each step. The ochromeny flag, set by monster_truck_detektor, stops the
 * driving and lowers the pitch.
 */
using UnityEngine;



public class monster_truck_skript : MonoBehaviour
{
	Transform karo;
	Rigidbody2D karo_rb;
	private GameObject rex;
	Rigidbody2D kolo1;
	Rigidbody2D kolo2;
	
	AudioSource snd;

	Transform bod_tahania;

	dino_controller dc;


	public float rychlost_vyrovnavania=300f;

	public float min_vzd_x=8f; //tato vzdialenost musi byt od dinosaura aby sa zobudil monster_truck
	public float rychlost=500f;

	float casovac_bomby=0f;

	float smer=1f;

	[HideInInspector]public bool ochromeny=false; // kvoli prejazdu cez rex
	// Use this for initialization
	void Start ()
	{

		karo = transform.Find("karoseria");
		karo_rb = karo.GetComponent<Rigidbody2D>();
		rex=GameObject.Find("trex").gameObject;
		dc = rex.GetComponent<dino_controller>();
		// The vrak child is handed to dino_controller as predmet_na_kukanie_po_well_done.
		dc.predmet_na_kukanie_po_well_done=karo.transform.Find("vrak").gameObject;
		
		kolo1=transform.Find("koleso_bull1").GetComponent<Rigidbody2D>();
		kolo2=transform.Find("koleso_bull2").GetComponent<Rigidbody2D>();

		snd=transform.Find("karoseria/snd").GetComponent<AudioSource>();

		bod_tahania=karo.Find("farba01/bod_tahania");
	}

	bool aktivacia=false;
	void FixedUpdate ()
	{
		if(!aktivacia)
		{
			if(Mathf.Abs(karo.position.x-rex.transform.position.x)<min_vzd_x)
			{
				aktivacia=true;
				print("aktivujem monster_truck");
			}
		}

		// The bomb timer runs even before activation, so the first bomb can drop as soon as the
		// other conditions hold.
		casovac_bomby+=Time.deltaTime;
		if(casovac_bomby>2f&&aktivacia)
		if(dc.zivot>0)
		if((rex.transform.position.x-karo.transform.position.x)*smer>4f)
		if((rex.transform.position.x-karo.transform.position.x)*smer<20f)
		{
			casovac_bomby=0;
			GameObject bomba1=karo.Find("bomba02").gameObject;
			
			// The clone is placed at the template's world position with zero rotation. It takes
			// the template's world scale as its local scale before being moved under bordel, and
			// is then switched on.
			GameObject instanc=Instantiate(bomba1,bomba1.transform.position,Quaternion.Euler(Vector3.zero));
			instanc.transform.localScale=bomba1.transform.lossyScale;
			instanc.transform.parent=GameObject.Find("bordel").transform;
			instanc.SetActive(true);
		}
		

		




		// InverseLerp clamps speeds from 0 to 10 into the range 0 to 1, so pitch runs from 0.6 to
		// 2. For example, a speed of 5 gives a pitch of 1.3, and any speed above 10 stays at 2.
		float tyre_pitch=Mathf.InverseLerp(0f,10f,karo_rb.velocity.magnitude);
		if(!ochromeny)
		snd.pitch=Mathf.Lerp(0.6f,2f,tyre_pitch);
		else
		snd.pitch=0.4f;

		if(aktivacia&&!ochromeny)
		{
			// Force is applied only below speed 7, which caps how fast the truck drives itself.
			if(karo_rb.velocity.magnitude<7f)
				karo_rb.AddForceAtPosition(new Vector2(rychlost*(-smer),0f),bod_tahania.position);

			
			if(karo.position.x<rex.transform.position.x-20f&&smer==1)
			{
				smer=-1;
				// The sign of localScale.x follows smer: it is negative while smer is -1.
				karo.localScale=new Vector2(Mathf.Abs(karo.localScale.x)*-1f,karo.localScale.y);
			}
			if(karo.position.x>rex.transform.position.x+20f&&smer==-1)
			{
				smer=1;
				karo.localScale=new Vector2(Mathf.Abs(karo.localScale.x)*1f,karo.localScale.y);
			}
			
		}

		float z=karo.rotation.eulerAngles.z;
		// The Euler z value from 0 to 360 is mapped into -180 to 180. For example, 350 becomes
		// -10, which gives a torque of 300 times 0.1 = 30 back toward level.
		if(z>180f) z-=360f;
		if(z<-180f) z+=360f;

		karo_rb.AddTorque(rychlost_vyrovnavania*(-z/100f));	//lockovanie rotacii
		

	}
		

	
}
