using UnityEngine;
using UnityEngine.UI;

public class set_alpha : MonoBehaviour {

    // startova alfa hodnota tohto objektu
    public float alpha;

    // Use this for initialization
    void Start () {
        nastav_alfu();
    }

    /// <summary>
    /// An Image gets its color alpha set directly; without one LeanTween is used with zero
    /// duration, so the alpha applies at once.
    /// </summary>
    public void nastav_alfu() {
        if (GetComponent<Image>() != null)
        {
            // image
            Image img = GetComponent<Image>();
            Color farba = img.color;
            farba.a = alpha;
            img.color = farba;
        }
        else
        {
            // 2d renderer
            LeanTween.alpha(gameObject, alpha, 0);
        }
    }
}
