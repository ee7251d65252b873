/*
 * Plays a spark effect and a randomly chosen metal sound at the contact point when this object
 * hits a collider with one of the tags in tagy faster than rychlost_buchnutia. Start finds the
 * iskra and gramec children by name, and each qualifying contact moves both of them to the point.
 */
using UnityEngine;

public class kolizia_iskra : MonoBehaviour 
{
	public string[] tagy;
	Vector2 bod_dotyku;
	ParticleSystem par_iskra;
	GameObject go;
	GameObject go_gramec;
	PlaySound ps;
	public float rychlost_buchnutia = 6;
	Rigidbody2D rb;
	string povodna_hladina;

	void Start()
	{
		ps = transform.Find("gramec").GetComponent<PlaySound>();
		par_iskra = transform.Find("iskra").gameObject.GetComponent<ParticleSystem>();
		go = transform.Find("iskra").gameObject;
		go_gramec = transform.Find("gramec").gameObject;
		rb = transform.GetComponent<Rigidbody2D>();
		povodna_hladina = LayerMask.LayerToName(gameObject.layer);
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		foreach(string tag_in_array in tagy)
		{
			// Every matching contact plays the effect again, so one collision with several
			// contacts moves and replays it several times.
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
							go_gramec.transform.position = v;
							// Vector2.Angle is unsigned, 0 to 180, so motion 45 degrees above or
							// below the x axis gives the same tilt.
							float angle = Vector2.Angle(coll.relativeVelocity, new Vector2(1, 0));
							go.transform.rotation = Quaternion.Euler(angle, -90f, 0f);
							par_iskra.Play();
						}
						zahraj();
					}
				}
			}
		}
	}

	void zahraj()
	{
		ps = transform.Find("gramec").GetComponent<PlaySound>();
		int cislo_zvuku = _moje.random_range(1, 3);
		if(cislo_zvuku == 1)
			ps.zahraj_shot("metal01");
		if(cislo_zvuku == 2)
			ps.zahraj_shot("metal02");
		if(cislo_zvuku == 3)
			ps.zahraj_shot("metal03");
	}
}
