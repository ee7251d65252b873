using UnityEngine;

//na kamere - kurzor ruky nad buttonmi, vtedy dino neposlucha
public class set_cursor : MonoBehaviour
{
	public Texture2D kurzor_ruka;
	public Vector2 hotspot = Vector2.zero;
	/// <summary>
	/// True while the pointer is over this collider; leaving clears it and restores the default
	/// cursor.
	/// </summary>
	[HideInInspector] public bool ruka;

	public void OnMouseEnter()
	{
		ruka = true;
		Cursor.SetCursor(kurzor_ruka, hotspot, CursorMode.Auto);
	}

	public void OnMouseExit()
	{
		ruka = false;
		Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
	}
}
