/*
 * Shows the hand cursor over unlocked buttons through set_cursor on the main camera.
 */
using UnityEngine;
using UnityEngine.EventSystems;

//na buttonoch leveliek - ruka len nad odomknutou levelkou
public class zmen_kurzor : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
	public bool aktivovane = true;

	public void OnPointerEnter(PointerEventData data)
	{
		if (aktivovane) Camera.main.GetComponent<set_cursor>().OnMouseEnter();
	}

	public void OnPointerExit(PointerEventData data)
	{
		// Resets the cursor even when aktivovane is false, so a button locked while hovered still
		// clears it.
		Camera.main.GetComponent<set_cursor>().OnMouseExit();
	}
}
