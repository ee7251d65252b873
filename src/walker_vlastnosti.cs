/*
 * Data-only component holding the inspector-set factor koef_spomalenia_vystup. It has no behavior
 * of its own.
 */
using UnityEngine;

public class walker_vlastnosti : MonoBehaviour
{

    [Tooltip("1=ziadna zmena  napr. 0.5=o polovicu pomalsi pri vystupe ako normal")]
    public float koef_spomalenia_vystup = 1f;

}
