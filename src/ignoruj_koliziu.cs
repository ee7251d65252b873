/*
 * Makes this object's Collider2D ignore collisions with colliders whose layer is named in
 * ignorovane_layers, or whose object name contains any string in ignorovane_names. Start scans
 * every Collider2D that exists at that moment. OnCollisionEnter2D repeats the same tests for
 * colliders met later, so those are ignored only after their first contact.
 */
using System.Collections.Generic;

using UnityEngine;

public class ignoruj_koliziu : MonoBehaviour
{
	public List<string> ignorovane_layers = new List<string>();
	public List<string> ignorovane_names = new List<string>();

	void Start()
	{
		foreach(Collider2D c in FindObjectsOfType<Collider2D>())
		{
			//ignoruj layer
			foreach(string s in ignorovane_layers)
			{
				if(c.gameObject.layer == LayerMask.NameToLayer(s))
					Physics2D.IgnoreCollision(c, GetComponent<Collider2D>());
			}

			//ignoruj meno
			foreach(string s in ignorovane_names)
			{
				if(c.gameObject.name.IndexOf(s) > -1)
					Physics2D.IgnoreCollision(c, GetComponent<Collider2D>());
			}
		}
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		//ignoruj layer
		foreach(string s in ignorovane_layers)
		{
			if(coll.gameObject.layer == LayerMask.NameToLayer(s))
				Physics2D.IgnoreCollision(coll.collider, GetComponent<Collider2D>());
		}

		//ignoruj meno
		foreach(string s in ignorovane_names)
		{
			if(coll.gameObject.name.IndexOf(s) > -1)
				Physics2D.IgnoreCollision(coll.collider, GetComponent<Collider2D>());
		}
	}
}
