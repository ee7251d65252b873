/*
 * After pauza_na_zaciatku seconds, children switch on one by one in hierarchy order, the nth after
 * n times medzicas, for example at 0, 0.2 and 0.4 seconds.
 */
using UnityEngine;

public class vybuch_postupny_skript : MonoBehaviour
{

    int i;
    public float medzicas = 0.2f;
    public float pauza_na_zaciatku=0.5f;

    void Start()
    {
        LeanTween.delayedCall(pauza_na_zaciatku, () =>
        {
            foreach (Transform child in transform)
            {
                LeanTween.delayedCall(medzicas * i, () =>
                {
                    child.gameObject.SetActive(true);
                });
                i++;
            }
        });
    }
}
