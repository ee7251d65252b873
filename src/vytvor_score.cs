/*
 * Awards hodnota points at this position. When awards come within 0.2 seconds of each other, each
 * one waits 0.25 seconds longer than the last (0, 0.25, 0.5), so a burst pays out staggered.
 */
using UnityEngine;

public class vytvor_score : MonoBehaviour
{

    static float cas_posledneho_score=0, prodleva;
    public int hodnota = 250;

    void Start()
    {
        if(Mathf.Abs(cas_posledneho_score-Time.time)<0.2f)
        {
            prodleva += 0.25f;
        }else
        {
            prodleva = 0;
        }

        LeanTween.delayedCall(prodleva, () =>
        {
            Camera.main.GetComponent<_game>().pridaj_score(hodnota, transform.position, true);
        });
        cas_posledneho_score = Time.time;

    }


}
