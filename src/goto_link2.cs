/*
 * Works like goto_link, but chooses the address on each press: link0 when
 * site_lock_skript.hra_ukradnuta is 0, otherwise link1. The chosen address is then printed and
 * passed to the externally bound openWindow.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Runtime.InteropServices;

public class goto_link2 : MonoBehaviour, IPointerDownHandler
{

	public string link0 = "http://portal-b.example";
	public string link1 = "http://portal-a.example";

	public void OnPointerDown (PointerEventData eventData)
	{
		if (site_lock_skript.hra_ukradnuta == 0) {
			OpenLinkJSPlugin (link0);
		} else {
			OpenLinkJSPlugin (link1);
		}
	}

	[DllImport("__Internal")]
	private static extern void openWindow(string url);

	public void OpenLinkJSPlugin(string urlcko) {
		print ("goto_link:   "+urlcko);
		openWindow(urlcko);
	}

}
