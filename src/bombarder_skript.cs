/*
 * Moves a bomber back and forth past the trex and drops copies of its hidden "bomba" child. It
 * stays idle until the trex comes within vzd_min on x, and after that it stays active for good. A
 * force at bod_tahania drives it, capped by max_rychlost, and it turns round when the trex is more
 * than 20 units behind it. Every kadencia seconds it releases a bomb while the trex is within 10
 * units and alive.
 */
using UnityEngine;

public class bombarder_skript : MonoBehaviour
{
    public float vzd_min = 15; //od rexa
    Transform karo;
    Rigidbody2D karo_rb;
    float sila = -50;
    GameObject rex;
    float vzd;
    float max_rychlost = 10;
    Transform bod_tahania;
    float original_y;
    float kadencia = 3f;
    GameObject bomba_vzor;
    float kadencia_original;
    Transform bordel;
    bool aktivovany;

    void Start()
    {
        karo = transform.Find("karoseria");
        karo_rb = karo.GetComponent<Rigidbody2D>();
        rex = GameObject.Find("trex").gameObject;
        bod_tahania = karo.Find("bod_tahania");
        original_y = karo.position.y;
        bomba_vzor = karo.Find("bomba").gameObject;
        bordel = GameObject.Find("bordel").transform;
        kadencia_original = kadencia;
        rex.GetComponent<dino_controller>().predmet_na_kukanie_po_well_done = karo.Find("vrak").gameObject; //pretoze bude skoro vzdy aktivny ten pas kt je najdalej vzadu tak namiesto pasa pozerame na predmet
    }

    void FixedUpdate()
    {
        vzd = rex.transform.position.x - karo.position.x;

        if (Mathf.Abs(vzd) < vzd_min)
        {
            aktivovany = true;
        }

        if (!aktivovany) { return; }

        // A turn flips the sign of the force, mirrors the body through its x scale, puts it back
        // at its starting height and stops its spin. Checking the sign of sila makes each turn
        // happen once; vzd 25 with sila -50 makes sila 50.
        if (vzd > 20 && Mathf.Sign(sila) < 0)
        {
            sila = 1 * Mathf.Abs(sila);
            LeanTween.scaleX(karo.gameObject, -1 * Mathf.Abs(karo.transform.localScale.x), 0);
            LeanTween.moveY(karo.gameObject, original_y, 0);
            karo_rb.angularVelocity = 0;
        }
        if (vzd < -20 && Mathf.Sign(sila) > 0)
        {
            sila = -1 * Mathf.Abs(sila);
            LeanTween.scaleX(karo.gameObject, 1 * Mathf.Abs(karo.transform.localScale.x), 0);
            LeanTween.moveY(karo.gameObject, original_y, 0);
            karo_rb.angularVelocity = 0;
        }
        // Below max_rychlost the body is pushed; at or above it, its velocity is cut by 10 % each
        // step.
        if (karo_rb.velocity.magnitude < max_rychlost)
        {
            karo_rb.AddForceAtPosition(Vector2.right * sila, bod_tahania.position);
        }
        else
        {
            karo_rb.velocity *= 0.9f;
        }

        //bombardovanie
        kadencia -= Time.deltaTime;
        // The timer keeps falling below 0 while the trex is out of range, so a bomb drops on the
        // first step the trex comes within 10 units.
        if (kadencia < 0 && Mathf.Abs(vzd) < 10 && rex.GetComponent<dino_controller>().zivot > 0)
        {
            kadencia = kadencia_original;
            // Each copy gets scale 1 and ignores collisions with the body's collider. It starts
            // with the body's velocity on both itself and its "zavazie" child, so it leaves moving
            // with the vehicle.
            GameObject bomba = Instantiate(bomba_vzor, bomba_vzor.transform.position, bomba_vzor.transform.rotation);
            LeanTween.scale(bomba, Vector3.one, 0);
            bomba.transform.parent = bordel;
            bomba.name = "bomba_copy";
            Physics2D.IgnoreCollision(bomba.GetComponent<Collider2D>(), karo_rb.GetComponent<Collider2D>());
            bomba.SetActive(true);
            bomba.GetComponent<Rigidbody2D>().velocity = karo_rb.velocity;
            bomba.transform.Find("zavazie").GetComponent<Rigidbody2D>().velocity = karo_rb.velocity;
        }
    }
}
