using UnityEngine;


public class nastav_parent : MonoBehaviour
{

    public Transform target;

    // Start is called before the first frame update
    void Start()
    {
        // Keeps the world position; a null target detaches to the scene root.
        transform.parent = target;
    }

}
