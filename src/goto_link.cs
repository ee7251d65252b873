/*
 * On a pointer press, prints link and passes it to openWindow, an external function bound through
 * DllImport with the __Internal library name.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Runtime.InteropServices;

public class goto_link : MonoBehaviour, IPointerDownHandler
{

	public string link = "http://portal-c.example";

	public void OnPointerDown (PointerEventData eventData)
	{
		OpenLinkJSPlugin(link);
	}

	[DllImport("__Internal")]
	private static extern void openWindow(string url);

	public void OpenLinkJSPlugin(string urlcko) {
		print ("goto_link:   "+urlcko);
		openWindow(urlcko);
	}

}
