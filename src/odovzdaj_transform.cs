/*
 * Copies the target's pose onto this object in Awake, then enables its HingeJoint2D with limits,
 * 0.02 seconds later for objects whose name contains "tail". From then on, every physics step
 * copies this object's own pose back onto the target.
 */
using UnityEngine;




public class odovzdaj_transform : MonoBehaviour
{

    public Transform target;

    void Awake()
    {
        transform.position = target.position;
        transform.rotation = target.rotation;

        if (name.IndexOf("tail") > -1)
            LeanTween.delayedCall(0.02f, () => { zapni_joint(); });
        else
            zapni_joint();
    }

    void zapni_joint()
    {
        HingeJoint2D hinge = GetComponent<HingeJoint2D>();

        hinge.useLimits = true;

        GetComponent<HingeJoint2D>().enabled = true;
    }

    void FixedUpdate()
    {
        nastav_transform();
    }

    void nastav_transform()
    {
        target.position = transform.position;
        target.rotation = transform.rotation;
    }
}
