/*
 * Moves its object to the layer named nova_hladina once its Rigidbody2D speed goes above
 * min_rychlost. Nothing here ever switches it back.
 */
using UnityEngine;

public class nastav_hladinu_po_rychlosti : MonoBehaviour
{
	public float min_rychlost=3f;

	public string nova_hladina="objekt";

	void FixedUpdate ()
	{
		
		if(GetComponent<Rigidbody2D>().velocity.magnitude>min_rychlost)
			gameObject.layer=LayerMask.NameToLayer(nova_hladina);

	}
	
}
