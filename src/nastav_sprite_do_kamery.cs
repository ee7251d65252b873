/*
 * Each frame, keeps a sprite either stretched over the orthographic camera view or pinned to the
 * viewport's bottom-right corner. A random shake offset is added while trvanie_zemetrasenia, which
 * is set from outside, counts down.
 */
using UnityEngine;

public class nastav_sprite_do_kamery : MonoBehaviour
{

    [HideInInspector]
    public float trvanie_zemetrasenia;
    public bool nastav_do_rohu;
    public bool nastav_na_celu_kameru = true;

    private Vector2 zemetras;

    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        // The offset is reset every frame so shaking stops once the timer runs out; 0.08 is the
        // shake radius in world units.
        zemetras = Vector2.zero;
        if (trvanie_zemetrasenia > 0)
            zemetras = Random.insideUnitCircle * 0.08f;



        if (nastav_na_celu_kameru)
            ResizeSpriteToScreen();

        if (nastav_do_rohu)
            corner_position(new Vector3(1, 0, 0));

        if (trvanie_zemetrasenia > 0)
            trvanie_zemetrasenia -= Time.deltaTime;
    }

    void corner_position(Vector3 vec)
    {
        transform.position = Camera.main.ViewportToWorldPoint(vec) + (Vector3)zemetras;
    }

    void ResizeSpriteToScreen()
    {
        GameObject theSprite = gameObject;
        var cam = Camera.main;

        theSprite.transform.position = cam.transform.position + Vector3.forward * 5 + (Vector3)zemetras;

        var sr = theSprite.GetComponent<SpriteRenderer>();

        theSprite.transform.localScale = new Vector3(1, 1, 1);
        var width = sr.sprite.bounds.size.x;
        var height = sr.sprite.bounds.size.y;

        // Orthographic size is half the view height, so size 5 gives a 10-unit-high view, and a
        // 2-unit-high sprite gets scale 5 on both axes, then times 1.02.
        var worldScreenHeight = (float)(cam.orthographicSize * 2.0);
        var worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;

        var vec = new Vector2(
        worldScreenHeight / height / 1f,
        worldScreenHeight / height / 1f);

        theSprite.transform.localScale = vec * 1.02f;
    }


}
