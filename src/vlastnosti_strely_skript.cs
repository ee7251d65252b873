using UnityEngine;

/// <summary>
/// Holds shot values only; this class never reads them itself.
/// </summary>
public class vlastnosti_strely_skript : MonoBehaviour
{
    public int typ_strely;
    public float rychlost_strely;
    public float sila_strely;

    // Start is called before the first frame update
    void Start()
    {
        
    }
}
