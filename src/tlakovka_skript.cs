/*
 * Runs a short-lived blast trigger that destroys itself after trvanie seconds. Each non-kinematic
 * rigidbody entering it gets a linearly falling-off push away from the centre, plus fixed damage
 * if it is a vehicle, heli, person or ragdoll.
 */
using UnityEngine;

public class tlakovka_skript : MonoBehaviour 
{
    [Tooltip("trvanie tlakovej vlny v sekundach")]
    public float trvanie = 0.2f;
    public float sila = 50f;
    public bool spalenie_panka = false;

	void Update () 
    {
        // For example, 0.2 s lasts about 12 frames at 60 fps.
        trvanie -= Time.deltaTime;
        if (trvanie <= 0)
        {
            Destroy(gameObject);
        }

    }

    void OnTriggerEnter2D(Collider2D other)
    {

        // Bodies without a rigidbody, kinematic bodies and anything named with hviezda are left
        // untouched, with no damage and no push.
        if (other.transform.GetComponent<Rigidbody2D>() == null || other.transform.GetComponent<Rigidbody2D>().isKinematic)
        {
            return;
        }
        if (other.name.IndexOf("hviezda") > -1)
        {
            return;
        }

        Vector2 exploPosition = new Vector2(transform.position.x, transform.position.y);
        // The radius is half the collider's world-space width, so it follows the object's scale.
        float radius = GetComponent<CircleCollider2D>().bounds.size.x / 2;


        Rigidbody2D rb = other.transform.GetComponent<Rigidbody2D>();
        Vector2 forceVector = (rb.position - exploPosition).normalized;


        float distance = Vector2.Distance(exploPosition, rb.position);
        // The falloff is linear. With radius 4 and distance 1, the factor is 0.75, times sila 50
        // gives 37.5; at or beyond the radius it is clamped to 0.
        float force = Mathf.Max(0f, (radius - distance) / radius);


        force = force * sila;


        Vector2 vectorMult = forceVector * force;


        //auto a heli (okrem bombardera) dostanu poskodenie
        if (other.name == "karoseria")
        {
            // auto bodies and heli bodies lose 110, except those whose name contains bombarder.
            if (other.transform.parent.name.IndexOf("auto") == 0)
                other.transform.parent.GetComponent<auto_skript>().zivot = other.transform.parent.GetComponent<auto_skript>().zivot - 110;
            if (other.transform.parent.name.IndexOf("heli") == 0 && other.transform.parent.name.IndexOf("bombarder")==-1) 
                other.transform.parent.GetComponent<auto_skript>().zivot = other.transform.parent.GetComponent<auto_skript>().zivot - 110;
        }
        if (other.name.IndexOf("panko") == 0)
        {
            other.GetComponent<panko_controller>().zivot = other.GetComponent<panko_controller>().zivot - 120;

        }
        if (other.name.IndexOf("_ragdoll") > -1)
        {

            // Ragdoll parts lose 120 on the linked person. Every visible child sprite may get
            // blood or, with spalenie_panka, burn marks, which also marks a death by burning.
            other.GetComponent<target_skript>().target.GetComponent<panko_controller>().zivot = other.GetComponent<target_skript>().target.GetComponent<panko_controller>().zivot - 120;

            SpriteRenderer[] ms = other.GetComponentsInChildren<SpriteRenderer>(false);
            foreach (SpriteRenderer m in ms)
            {
                if (!spalenie_panka && _moje.random_range(1, 5) == 1)
                    _moje.krvavnicka(m.transform);
                if (spalenie_panka && _moje.random_range(1,3)==1)
                {
                    _moje.opekacka(m.transform);
                    other.GetComponent<target_skript>().target.GetComponent<panko_controller>().smrt_uhorenim = true;
                }
            }
        }

        // The damage is already applied above, so trigger colliders and the trex lose zivot but
        // get no push.
        if (other.isTrigger)
            return;
        if (other.name.IndexOf("trex") == 0)
            return;
        
        // The velocity is replaced, not added to. For example, a force of 37.5 gives 3.75 m/s
        // straight away from the centre.
        rb.velocity = vectorMult * 0.1f;

    }

}
