/*
 * Handles a barrel bomb that is thrown toward the trex's side at (±2, 2) 0.1 s after Start. On
 * contact it damages the trex. It explodes when hit by a shot after 0.5 s or when it touches
 * another bomb.
 */
using UnityEngine;

public class bomba_sud_skript : MonoBehaviour
{
    float cas_exitsencie;
    Rigidbody2D rb;
    GameObject prach;
    GameObject vybuch;
    dino_controller dc;
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        prach = transform.Find("prach_bomba").gameObject;
        vybuch = transform.Find("vybuch_bomba").gameObject;
        dc = GameObject.Find("trex").GetComponent<dino_controller>();

        // Mathf.Sign returns 1 for zero, so a barrel directly level with the trex on x is thrown
        // to the right.
        float smer_vyhodenia = Mathf.Sign(dc.transform.position.x - transform.position.x);
        LeanTween.delayedCall(0.1f, () =>
        {
            // The check skips the throw if the barrel was destroyed before the delayed call fired.
            if (this != null)
            {
                rb.velocity = new Vector2(2 * smer_vyhodenia, 2);
            }
        });

    }
    void Update()
    {
        cas_exitsencie += Time.deltaTime;
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        // On a trex hit the trex loses 19 life and rex_bolest runs. The explosion is detached only
        // while "vybuch_bomba" is still a child, because a detach moves it under bordel.
        dc = GameObject.Find("trex").GetComponent<dino_controller>();
        if (other.transform.parent != null && other.transform.parent.name.IndexOf("trex_coll") > -1 && other.name.IndexOf("tail") == -1)
        {
            Vector2 offset_sprite3 = (dc.transform.position - transform.position).normalized;
            if (dc.GetComponent<Rigidbody2D>().velocity.y < 3)
            {
                dc.GetComponent<Rigidbody2D>().AddForce(offset_sprite3 * 100);
            }
            dc.zivot -= 19;
            dc.rex_bolest();
            if (transform.Find("vybuch_bomba") != null)
            {
                vybuch = transform.Find("vybuch_bomba").gameObject;
                vybuch.transform.parent = GameObject.Find("bordel").transform;
                vybuch.SetActive(true);
            }
            Destroy(gameObject);
        }

        if (other.name.IndexOf("strela") > -1 && cas_exitsencie > 0.5f)
        {
            vybuch.transform.parent = GameObject.Find("bordel").transform;
            vybuch.SetActive(true);
            Destroy(gameObject);
        }
    }
    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.name.IndexOf("bomba") > -1)
        {
            vybuch.transform.parent = GameObject.Find("bordel").transform;
            vybuch.SetActive(true);
            Destroy(gameObject);
        }
    }
}
