using System;
using System.Collections.Generic;
using UnityEngine;

//zisti z adresy stranky, ci hra bezi na nasej stranke (0) alebo inde (1); -1 = este nevieme
public class site_lock_skript : MonoBehaviour
{
	public static int hra_ukradnuta = -1;
	public List<string> povolene_domeny = new List<string>();

	void Start()
	{
		Uri adresa;
		// If the page URL doesn't parse as absolute, the flag stays -1.
		if (!Uri.TryCreate(Application.absoluteURL, UriKind.Absolute, out adresa)) return;
		hra_ukradnuta = 1;
		foreach (string domena in povolene_domeny)
		{
			// The exact host or any subdomain matches; the leading dot stops a host that merely
			// ends in the same letters from matching.
			if (adresa.Host == domena || adresa.Host.EndsWith("." + domena)) hra_ukradnuta = 0;
		}
		print("site_lock: " + adresa.Host + " hra_ukradnuta = " + hra_ukradnuta);
	}
}
