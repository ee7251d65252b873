/*
 * Scales this UI element once at start by the camera aspect ratio relative to 16:9, never below
 * min_scale. It then copies that scale onto the score text, which is why the copy runs second.
 */
using UnityEngine;

public class nastav_scale_recttransfomr : MonoBehaviour
{
    private RectTransform score_txt;

    public float min_scale = 0.75f;
    float original_uhlopriecka = 1.7777778f;    //uhlopriecka z resolutionu 1920x1080 

    // Start is called before the first frame update
    void Start()
    {
        score_txt = GameObject.Find("Canvas").transform.Find("score_txt").GetComponent<RectTransform>();

        nastav_scale();
        nastav_scale_score_txt();
    }

    void nastav_scale()
    {
        float aspect_ratio = Camera.main.aspect;
        float new_scale = aspect_ratio / original_uhlopriecka;

        // For example, a 5:4 screen gives 1.25 / 1.7778 ≈ 0.70, which is raised to 0.75, while
        // 21:9 gives about 1.31 and is kept.
        if (new_scale < min_scale)
            new_scale = min_scale;

        GetComponent<RectTransform>().localScale = Vector3.one * new_scale;
    }

    void nastav_scale_score_txt()
    {
        score_txt.localScale = GetComponent<RectTransform>().localScale;
    }
}
