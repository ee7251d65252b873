/*
 * On each 2D collision, sets zivot to zero on the parent's auto_skript when the other object's
 * name contains "karoseria", and calls rozbitie_dreva on any rozbitie component it carries.
 */
using UnityEngine;

public class nicitel_skript : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {

    }


    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.name.IndexOf("karoseria") > -1)
        {
            coll.transform.parent.GetComponent<auto_skript>().zivot = 0;
        }

        if (coll.gameObject.GetComponent<rozbitie>() != null)
        {
            coll.gameObject.GetComponent<rozbitie>().rozbitie_dreva();
        }
    }

}
