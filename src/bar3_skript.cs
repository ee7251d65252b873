/*
 * Draws a UI bar whose "vrch" child has a width of hodnota percent of its starting width,
 * refreshed every FixedUpdate; hodnota 25 on a bar 200 wide gives 50.
 */
using UnityEngine;

public class bar3_skript : MonoBehaviour
{
    Transform zaklad;
    float scale_full;

    [Range(0, 100)]
    public float hodnota = 100;
    float hodnota_zaloha;
    Vector2 original_size;

    void Start()
    {
        zaklad = transform.Find("vrch");
        scale_full = transform.Find("vrch").localScale.x;
        original_size = zaklad.GetComponent<RectTransform>().sizeDelta;
    }

    void FixedUpdate()
    {
        float sirka = Mathf.Lerp(0, original_size.x, hodnota * 0.01f);
        zaklad.GetComponent<RectTransform>().sizeDelta = new Vector2(sirka, original_size.y);
        hodnota_zaloha = hodnota;
    }
}
