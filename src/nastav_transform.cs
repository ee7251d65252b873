using UnityEngine;


public class nastav_transform : MonoBehaviour
{

    public Transform target;

    // Start is called before the first frame update
    void Start()
    {

    }

    /// <summary>
    /// Follows target every physics step rather than every frame; target must be assigned.
    /// </summary>
    void FixedUpdate()
    {
        transform.position = target.position;
        transform.rotation = target.rotation;
    }

}
