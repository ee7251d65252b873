/*
 * Plays a dust burst and a random landing sound at the contact point when this object hits a
 * collider with one of the tags in tagy faster than rychlost_buchnutia.
 */
using UnityEngine;

public class kolizia_prach : MonoBehaviour 
{
	[HideInInspector]
	public ParticleSystem par_sys;
	[HideInInspector]
	public GameObject go;
	Vector2 bod_dotyku;
	PlaySound ps;
	Rigidbody2D rb;
	public string[] tagy;
	public float rychlost_buchnutia = 2;

	void Start()
	{
		ps = transform.Find("gramec").GetComponent<PlaySound>();
		par_sys = transform.Find("prach_sud").gameObject.GetComponent<ParticleSystem>();
		go = transform.Find("prach_sud").gameObject;
		// Reparenting under bordel means the dust object no longer follows this object's movement;
		// if no bordel exists, it stays a child.
		if(GameObject.Find("bordel") != null)
			go.transform.parent = GameObject.Find("bordel").transform;
		rb = transform.GetComponent<Rigidbody2D>();
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		foreach(string tag_in_array in tagy)
		{
			foreach(ContactPoint2D bod in coll.contacts)
			{
				bod_dotyku = bod.point;
				if(bod.collider.tag == tag_in_array)
				{
					if(coll.relativeVelocity.magnitude > rychlost_buchnutia)
					{
						if(go != null)
						{
							Vector3 v = go.transform.position;
							v.x = bod_dotyku.x;
							v.y = bod_dotyku.y;
							go.transform.position = v;
							par_sys.Play();
							zahraj();
						}
					}
				}
			}
		}
	}

	void zahraj()
	{
		int cislo_zvuku = _moje.random_range(1, 2);
		if(cislo_zvuku == 1)
			ps.zahraj_shot("buch01");
		if(cislo_zvuku == 2)
			ps.zahraj_shot("mech_land");
	}
}
