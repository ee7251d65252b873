/*
 * Handles a falling bomb. It hurts and pushes the trex when it touches one of the trex's collider
 * children. It explodes when hit by a "strela" after its first 0.5 s or when it touches another
 * bomb. On hitting a "poda" object it sticks in place, shows dust, the mask and an impact effect,
 * and shakes the screen. Start begins a 1.5 s LeanTween that lowers the raketa_snd pitch from 2.5
 * to 0.5, and each path that destroys the bomb cancels that tween by its id first.
 */
using UnityEngine;

public class bomba_skript : MonoBehaviour
{
    Rigidbody2D rb;
    Transform maska;
    GameObject prach;
    GameObject vybuch;
    GameObject lava_light;
    dino_controller dc;
    GameObject mech_hit;
    GameObject raketa_snd;
    AudioSource raketa_aud;
    int id;
    float cas_exitsencie;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        maska = transform.Find("maska");
        prach = transform.Find("prach_bomba").gameObject;
        vybuch = transform.Find("vybuch_bomba").gameObject;
        lava_light = transform.Find("lava_light").gameObject;
        dc = GameObject.Find("trex").GetComponent<dino_controller>();
        mech_hit = transform.Find("mech_hit").gameObject;
        raketa_snd = transform.Find("raketa_snd").gameObject;
        raketa_aud = raketa_snd.GetComponent<AudioSource>();
        id = LeanTween.value(2.5f, 0.5f, 1.5f).setOnUpdate((float val) =>
        {
            raketa_aud.pitch = val;
        }).id;
    }

    void Update()
    {
        cas_exitsencie += Time.deltaTime;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // The trex is found through a parent whose name contains "trex_coll", and colliders with
        // "tail" in their name are skipped. The push of 100 toward the trex is applied only while
        // its vertical speed is below 3, and 19 is taken from dc.zivot.
        if (other.transform.parent != null && other.transform.parent.name.IndexOf("trex_coll") > -1 && other.name.IndexOf("tail") == -1)
        {
            Vector2 smer = (dc.transform.position - transform.position).normalized;
            if (dc.GetComponent<Rigidbody2D>().velocity.y < 3)
            {
                dc.GetComponent<Rigidbody2D>().AddForce(smer * 100);
            }
            dc.zivot -= 19;
            vybuch.transform.parent = GameObject.Find("bordel").transform;
            vybuch.SetActive(true);
            LeanTween.cancel(id);
            Destroy(gameObject);
        }

        // cas_exitsencie stops a shot from setting off the bomb during its first half second.
        if (other.name.IndexOf("strela") > -1 && cas_exitsencie > 0.5f)
        {
            vybuch.transform.parent = GameObject.Find("bordel").transform;
            vybuch.SetActive(true);
            LeanTween.cancel(id);
            Destroy(gameObject);
        }
    }
    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.name.IndexOf("poda") > -1)
        {
            // With several contacts, the mask ends up on the last contact point, rotated to -90.
            foreach (ContactPoint2D point in coll.contacts)
            {
                Vector2 hitPoint = point.point;
                LeanTween.move(maska.gameObject, hitPoint, 0);
                LeanTween.rotateZ(maska.gameObject, -90, 0);
            }
            maska.gameObject.SetActive(true);
            // A Static body stops the bomb where it landed.
            rb.bodyType = RigidbodyType2D.Static;
            transform.Find("zavazie").gameObject.SetActive(false);
            prach.SetActive(true);
            mech_hit.SetActive(true);
            raketa_snd.SetActive(false);

            _moje.zatras(3);
        }
        if (coll.gameObject.name.IndexOf("bomba") > -1)
        {
            vybuch.transform.parent = GameObject.Find("bordel").transform;
            vybuch.SetActive(true);
            LeanTween.cancel(id);
            Destroy(gameObject);
        }
    }
}
