/*
 * Gives the parent's sprite a copy of the surface material, drawn one render queue later.
 */
using UnityEngine;

public class krvavnicka_skript : MonoBehaviour 
{
	void Start() 
	{
		Material surface = new Material(Resources.Load("surface", typeof(Material)) as Material);
		surface.renderQueue = surface.renderQueue + 1;
		transform.parent.GetComponent<SpriteRenderer>().material = surface;
	}
}
