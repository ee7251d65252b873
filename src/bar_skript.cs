/*
 * Shows a panko_controller's zivot as the x scale of the "bar_maska" child. The bar sits at a
 * fixed offset from target1, or from the "torso_ragdoll" of pc.ragdoll2 while that ragdoll exists.
 */
using UnityEngine;

public class bar_skript : MonoBehaviour
{
    public Transform target1;
    Transform target2;
    public Vector2 offset;

    Transform maska;
    float scale_full;

    [Range(0, 100)]
    public float hodnota = 100f;

    GameObject ragdoll2;
    panko_controller pc;
    Vector3 original_position;

    void Start()
    {
        maska = transform.Find("bar_maska");
        scale_full = transform.Find("bar_maska").localScale.x;
        pc = transform.parent.GetComponent<panko_controller>();
        original_position = transform.localPosition;

        LeanTween.alpha(gameObject, 0, 0);
    }

    void Update()
    {
        hodnota = pc.zivot;

        Vector2 scale = maska.transform.localScale;
        scale.x = Mathf.Lerp(0, scale_full, hodnota * 0.01f);
        maska.transform.localScale = scale;
        ragdoll2 = pc.ragdoll2;
        if (ragdoll2 != null)
        {
            // The torso is looked up once and dropped whenever ragdoll2 is null, so the next
            // ragdoll gets a fresh lookup.
            if (target2 == null)
            {
                target2 = ragdoll2.transform.Find("torso_ragdoll");
            }
            transform.position = (Vector2)target2.position + offset; //staticky offset
        }
        else
        {
            target2 = null;
            transform.position = (Vector2)target1.position + offset;
        }
    }
}
