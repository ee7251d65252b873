/*
 * Trigger attached to a transporter part that hurts the rex when the rex touches it, unless the
 * transporter is disabled. Once the rex's health reaches zero, it disables the transporter and
 * slows its body for as long as the two stay within 2 units of each other horizontally.
 */
using UnityEngine;

public class transporter_detektor : MonoBehaviour
{

    GameObject rex;
    dino_controller dc;
    auto_skript auto_skript;
    transporter_skript transporter_skript;
    Rigidbody2D karo;

    bool bulldozer_zastaveny_na_koci;
    public float bulldozer_ubytok_zivota = 10f;
    public float rex_ubytok_zivota = 20f;

    // Start is called before the first frame update
    void Start()
    {
        rex = GameObject.Find("trex").gameObject;
        dc = rex.GetComponent<dino_controller>();
        // The transporter scripts sit three levels up and the body two levels up, so this object
        // must keep that nesting depth.
        auto_skript = transform.parent.parent.parent.GetComponent<auto_skript>();
        transporter_skript = transform.parent.parent.parent.GetComponent<transporter_skript>();
        karo = transform.parent.parent.GetComponent<Rigidbody2D>();
    }

    void FixedUpdate()
    {
        if(dc.zivot <= 0)
        {
            if(Mathf.Abs(karo.transform.position.x - rex.transform.position.x) < 2f)
            {
                bulldozer_zastaveny_na_koci = true;
                transporter_skript.ochromeny = true;

                // This runs on every physics step, so speed decays geometrically, for example from
                // 10 to 9 and then to 8.1.
                karo.velocity *= 0.9f;
            }else
            {
                // After the rex is dead, moving 2 units away re-enables the transporter.
                transporter_skript.ochromeny = false;
            }
            
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.name=="trex" && transporter_skript.ochromeny==false && dc != null)
        {
            dc.zivot -= rex_ubytok_zivota;
            dc.rex_bolest();
        }
    }
}
