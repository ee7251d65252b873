/*
 * A UI trigger that plays a hover sound and calls set_cursor on pointer enter, calls it again on
 * exit, and plays a click sound on click. Start must find both components before any pointer event
 * arrives.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class moj_btn_skript : EventTrigger
{
	PlaySound ps;
	set_cursor sc;
	// Use this for initialization
	void Start ()
	{
		ps=GameObject.Find("Canvas/gramec").  GetComponent<PlaySound>();
		sc=Camera.main.GetComponent<set_cursor>();
	}

    public override void OnPointerEnter(PointerEventData data)
    {
		ps.zahraj_shot("button_over");
		sc.OnMouseEnter();
	}
    public override void OnPointerExit(PointerEventData data)
    {
		sc.OnMouseExit();
    }

    public override void OnPointerClick (PointerEventData data)
    {
		ps.zahraj_shot("button_click");
	}
}
