/*
 * Gives the Inspector one serializable settings record per level, kept in an array on one
 * component.
 */
using System.Linq;
using UnityEngine;

//vlastnosti kazdej levelky (index = cislo levelky), nastavuju sa v inspektore
[System.Serializable]
public class vlastnosti_levelky
{
	public bool level_eaten = true;
	public bool level_destroyed;
	public bool boss_level;
	public bool poschodova_levelka;
	[TooltipAttribute("ak 0 tak sa ignoruje")] public int vlastne_to_eat;
	[TooltipAttribute("ak 0 tak sa ignoruje")] public int vlastne_to_destroy;
	public int pozadie = 1;
}

public class vlastnosti_leveliek_skript : MonoBehaviour
{
	/// <summary>
	/// Starts with 33 separate default records (indexes 0 to 32), so no entry is null and editing
	/// one never changes another.
	/// </summary>
	public vlastnosti_levelky[] vlastnost_levelky = Enumerable.Range(0, 33).Select(i => new vlastnosti_levelky()).ToArray();
}
