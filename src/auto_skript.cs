/*
 * Drives one vehicle. It picks which "farba" child of the body is shown, counts certain kinds of
 * vehicle into _game.to_destroy, sets the engine pitch from speed and starts the flames below 50
 * life. Once zivot reaches 0 it swaps itself for its wreck and explosion. The static
 * cislo_farby_auta is shared by every instance, so vehicles with no forced colour cycle through
 * the colours in the order their Start runs. Life can be lowered from outside through zivot, or
 * set to 0 here when the dotyk_pata detector on the trex's foot reports this body as its
 * rozpucenec.
 */
using UnityEngine;

public class auto_skript : MonoBehaviour
{

    /// <summary>
    /// Next colour number handed to vehicles whose vynutena_farba is 0; it wraps to 1 after passing
    /// the number of colours.
    /// </summary>
    public static int cislo_farby_auta = 1;
    [Tooltip("0 => aplikuje sa postupne cislo_farby_auta")]
    public int vynutena_farba = 0;
    public bool kamion;
    public bool nekusnutelne;
    [HideInInspector]
    public int farba_auta;
    [HideInInspector]
    public float zivot = 100f;
    [Tooltip("napr.2 znamena ze vydrzi 2x viac")]
    public float koef_vydrz = 1;

    Transform karo;
    ParticleSystem flames;
    GameObject vrak;
    Transform bordel;
    GameObject vybuch_moj;
    int pocet_farieb;
    GameObject rex;
    dotyk_pata dotyk_pata;
    AudioSource motor;
    dino_controller dc;

    void Start()
    {
        karo = transform.Find("karoseria");
        flames = karo.Find("flames").GetComponent<ParticleSystem>();
        vrak = karo.Find("vrak").gameObject;
        bordel = GameObject.Find("bordel").transform;
        vybuch_moj = transform.Find("karoseria/vybuch_moj").gameObject;
        rex = GameObject.Find("trex").gameObject;
        dc = rex.GetComponent<dino_controller>();
        dotyk_pata = rex.transform.Find("trex_anim/iks/r_foot_ik/r_toes_ik/detektor_pata").GetComponent<dotyk_pata>();

        if (karo.Find("motor") != null)
        {
            motor = karo.Find("motor").GetComponent<AudioSource>();
        }

        if (vynutena_farba == 0)
        {
            foreach (Transform farba in karo)
            {
                // Colour children are those whose name starts with "farba". The last two
                // characters of such a name must parse as an int, which is then compared with the
                // chosen number.
                if (farba.name.IndexOf("farba") == 0)
                {
                    pocet_farieb++;
                }
            }
            // Out-of-range or zero numbers are reset to 1 before use, so a value of 5 on a body
            // with 3 colours shows colour 1.
            if (cislo_farby_auta > pocet_farieb)
            {
                cislo_farby_auta = 1;
            }
            if (cislo_farby_auta == 0)
            {
                cislo_farby_auta = 1;
            }
            foreach (Transform farba in karo)
            {
                if (farba.name.IndexOf("farba") == 0)
                {
                    if (int.Parse(_moje.last_characters(farba.name, 2)) == cislo_farby_auta)
                    {
                        farba.gameObject.SetActive(true);
                    }
                    else
                    {
                        farba.gameObject.SetActive(false);
                    }
                }
            }
            farba_auta = cislo_farby_auta;
            // After taking its colour the vehicle advances the shared counter: with 3 colours,
            // vehicles started one after another get 1, 2, 3, and the fourth gets 1 again.
            cislo_farby_auta++;
            if (cislo_farby_auta > pocet_farieb)
            {
                cislo_farby_auta = 1;
            }
        }
        if (vynutena_farba > 0)
        {
            foreach (Transform farba in karo)
            {
                if (farba.name.IndexOf("farba") == 0)
                {
                    if (int.Parse(_moje.last_characters(farba.name, 2)) == vynutena_farba)
                    {
                        farba.gameObject.SetActive(true);
                    }
                    else
                    {
                        farba.gameObject.SetActive(false);
                    }
                }
            }
            farba_auta = vynutena_farba;
        }
        // Only vehicles that start below border_top and whose name matches one of these kinds add
        // to _game.to_destroy. The death branch in FixedUpdate uses a longer list for
        // pocet_destroyed that also takes transporter and tahac.
        if (transform.position.y < GameObject.Find("border_top").transform.position.y)
        {
            if ((name.IndexOf("teplaren") > -1 && name.IndexOf("samostrel") == -1)
            || name.IndexOf("tank") > -1
            || name.IndexOf("bulldozer") > -1
            || name.IndexOf("bombarder") > -1
            || name.IndexOf("monster") > -1
            )
            {
                _game.to_destroy++;
            }
        }
    }
    void FixedUpdate()
    {
        if (motor != null)
        {
            // Speeds from 0 to 10 map to pitches from 0.6 to 2; InverseLerp clamps, so any faster
            // speed keeps pitch 2.
            float nasob = Mathf.InverseLerp(0, 10, karo.GetComponent<Rigidbody2D>().velocity.magnitude);
            motor.pitch = Mathf.Lerp(0.6f, 2f, nasob);
        }
        if (zivot < 50 && !flames.isPlaying)
        {
            flames.Play();
        }
        if (zivot <= 0)
        {

            bool boss_level = Camera.main.GetComponent<_game>().boss_level;
            // On a boss level the wreck becomes the object dino_controller looks at. The "pasy"
            // child is moved under bordel and onto the "poda" layer with its sorting order 200
            // lower, and some of its parts lose their Joint2D at random.
            if (boss_level)
            {
                dc.predmet_na_kukanie_po_well_done = karo.transform.Find("vrak").gameObject; //pretoze bude skoro vzdy aktivny ten pas kt je najdalej vzadu tak namiesto pasa pozerame na predmet
                Transform pasy = transform.Find("pasy");
                if (pasy != null)
                {
                    pasy.parent = GameObject.Find("bordel").transform;
                    foreach (Transform child in pasy)
                    {
                        child.GetComponent<SpriteRenderer>().sortingLayerName = "poda";
                        SpriteRenderer sr = child.GetComponent<SpriteRenderer>();
                        sr.sortingOrder = sr.sortingOrder - 200;
                        if (child.GetComponent<Joint2D>() != null && _moje.random_range(1, 3) == 1)
                        {
                            Destroy(child.GetComponent<Joint2D>());
                        }
                    }
                }
            }

            // Passengers kept in a sibling named "pasazieri" are released through pasazieri_skript
            // before this vehicle goes away.
            Transform pasazieri = transform.parent.Find("pasazieri");
            if (pasazieri != null && pasazieri.childCount != 0)
            {
                print("mam pasazierov");
                pasazieri.GetComponent<pasazieri_skript>().vypusti_pasazierov(true);
            }

            Camera.main.GetComponent<_game>().pridaj_score(200, vrak.transform.position + Vector3.up * 2, true);

            // Moving the wreck and the explosion under bordel lets them outlive the Destroy of
            // this object at the end of the step.
            Destroy(gameObject.GetComponent<UnityEngine.Rendering.SortingGroup>()); //aby sa neposadzali do seba
            vrak.transform.parent = bordel;
            vrak.SetActive(true);
            if ((name.IndexOf("teplaren") > -1 && name.IndexOf("samostrel") == -1)
            || name.IndexOf("tank") > -1
            || name.IndexOf("bulldozer") > -1
            || name.IndexOf("bombarder") > -1
            || name.IndexOf("monster") > -1
            || name.IndexOf("transporter") > -1
            || name.IndexOf("tahac") > -1)
            {
                _game.pocet_destroyed++;
            }
            // The wreck is tossed upward and then spun 0.15 s later through a LeanTween delayed
            // call.
            if (vrak.GetComponent<Rigidbody2D>() != null)
            {
                vrak.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 300));
                LeanTween.delayedCall(0.15f, () =>
                {
                    vrak.GetComponent<Rigidbody2D>().AddTorque(-200);
                });
            }
            vybuch_moj.transform.parent = bordel;
            vybuch_moj.SetActive(true);
            Destroy(gameObject);
            // Disabling stops later FixedUpdate calls before the destroy takes effect;
            // detekuj_rozpucenie still runs once more in this step.
            enabled = false;
        }
        detekuj_rozpucenie();
    }

    /// <summary>
    /// Sets zivot to 0 when dotyk_pata's rozpucenec is this body, so the death branch runs on the
    /// next FixedUpdate.
    /// </summary>
    void detekuj_rozpucenie()
    {
        if (dotyk_pata.rozpucenec == karo.gameObject)
        {
            zivot = 0f;
        }
    }

}
