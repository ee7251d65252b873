/*
 * Shows a vehicle's life bar, which appears when auto_skript.zivot changes and then fades out,
 * while following a helper object parented to target1. Start creates that helper at the bar's own
 * position under target1 and then moves the bar under bordel. Once the helper is destroyed along
 * with its parent, the bar destroys itself.
 */
using UnityEngine;

public class bar2_skript : MonoBehaviour
{
    Transform zaklad;
    float scale_full;
    public Transform target1;

    [Range(0, 100)]
    public float hodnota;

    float hodnota_zaloha;

    GameObject polohovac;
    Vector2 original_size;
    auto_skript aus;

    void Start()
    {
        zaklad = transform.Find("bar_zaklad");
        scale_full = transform.Find("bar_zaklad").localScale.x;
        polohovac = new GameObject();
        polohovac.transform.position = transform.position;
        polohovac.name = "polohovac";
        polohovac.transform.parent = target1;
        original_size = zaklad.GetComponent<SpriteRenderer>().size;
        aus = transform.parent.GetComponent<auto_skript>();

        LeanTween.alpha(gameObject, 0, 0);
        transform.parent = GameObject.Find("bordel").transform;
        GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = -999;
    }
    void Update()
    {
        if (polohovac == null)
        {
            Destroy(gameObject);
            return;
        }
        hodnota = aus.zivot;
        if (this != null)
        {
            // The width is redrawn only when the value changes and is below 100. The bar shows
            // fully at once, stays for one second and fades over 1.2 s; zivot 40 gives 40 % of the
            // original sprite width.
            if (hodnota != hodnota_zaloha)
            {
                if (hodnota != 100)
                {
                    LeanTween.cancel(gameObject);
                    LeanTween.alpha(gameObject, 1, 0); //rychlo zobrazit
                    LeanTween.alpha(gameObject, 0, 1.2f).setDelay(1); //pomaly zmiznut

                    float sirka = Mathf.Lerp(0, original_size.x, hodnota * 0.01f);
                    zaklad.GetComponent<SpriteRenderer>().size = new Vector2(sirka, original_size.y);
                }
            }
        }
        // Casting to Vector2 sets the bar's z to 0.
        transform.position = (Vector2)polohovac.transform.position;
        hodnota_zaloha = hodnota;
    }
}
