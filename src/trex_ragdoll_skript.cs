/*
 * Turns the rex into a ragdoll as soon as this starts. It switches off animation, IK and the
 * controller, makes the capsule a trigger, moves the bones under the "bordel" object, mirrors
 * joint limits when the rex faces left, and kicks the foot and finger bones.
 */
using UnityEngine;

public class trex_ragdoll_skript : MonoBehaviour
{
    Transform trex;
    Transform trex_anim;
    bool uz_spustene;
    void Start()
    {
        trex = transform.parent;
        trex_anim = transform.parent.Find("trex_anim");
        trex_anim.Find("controls").gameObject.SetActive(false);
        trex_anim.Find("iks").gameObject.SetActive(false);
        trex_anim.Find("head_ik").gameObject.SetActive(false);
        trex_anim.GetComponent<Animator>().enabled = false;
        trex_anim.GetComponent<Anima2D.IkGroup>().enabled = false;


        trex.GetComponent<dino_controller>().enabled = false;
        trex.GetComponent<CapsuleCollider2D>().isTrigger = true;

        // The rex is cached first because this line changes transform.parent.
        transform.parent = GameObject.Find("bordel").transform;

        nastav_limity();

        podkopni_nohy();
    }

    void podkopni_nohy()
    {
        foreach (Transform child in transform)
        {
            if (child.name.IndexOf("foot") > -1 || child.name.IndexOf("fingers") > -1)
            {
                // The kick is -350 times the facing sign, applied in each bone's own rotated
                // frame.
                child.GetComponent<Rigidbody2D>().AddRelativeForce(-350 * Mathf.Sign(trex.localScale.x) * Vector2.right);
            }
        }
    }

    void nastav_limity()
    {
        // Limits are authored for positive x scale. When mirrored, each range is negated and
        // swapped, for example min -30 and max 45 become min -45 and max 30.
        if (trex.localScale.x > 0)
            return;

        foreach (Transform child in transform)
        {
            if (child.GetComponent<HingeJoint2D>() != null)
            {
                var HJ = child.GetComponent<HingeJoint2D>();
                JointAngleLimits2D limity = HJ.limits;

                float max = limity.max;
                float min = limity.min;
                bool limity_zapnute = HJ.useLimits;

                limity.min = -max;
                limity.max = -min;
                HJ.limits = limity;
                HJ.useLimits = limity_zapnute;
            }
        }
    }
}
