/*
 * Drives an enemy transporter by physics forces. It wakes once the rex is within min_vzd_x
 * horizontally, then pushes itself back and forth past the rex, turning around 20 units beyond it
 * on either side. The first time it closes to within 10 units in each direction, it halts, fires
 * two rockets and stays disabled for six seconds. The ochromeny flag, which the detector trigger
 * also sets, freezes horizontal motion and lowers the engine pitch. Each physics step also applies
 * a torque that rights the body.
 */
using UnityEngine;

public class transporter_skript : MonoBehaviour
{

    Transform karo;
    Rigidbody2D karo_rb;
    public float rychlost_vyrovnavania = 300f;
    public float min_vzd_x = 8f;
    public float rychlost = 500f;
    GameObject rex;

    float kadencia_zaloha;
    public float kadencia = 2f;

    bool aktivacia;

    [HideInInspector] public bool ochromeny;

    Rigidbody2D kolo1, kolo2;
    AudioSource snd;
    Transform bod_tahania;

    dino_controller dc;
    vytvor_strely_skript strely_skript;
    Transform ustie;
    float vzd;
    float vzd_zaloha;
    bool uz_zastavil_v_tomto_smere;

    GameObject delo;
    float smer = 1f;
    RectTransform infopanel;

    void Start()
    {
        karo = transform.Find("karoseria");
        karo_rb = karo.GetComponent<Rigidbody2D>();
        rex = GameObject.Find("trex").gameObject;
        dc = rex.GetComponent<dino_controller>();

        kolo1 = transform.Find("koleso_bull1").GetComponent<Rigidbody2D>();
        kolo2 = transform.Find("koleso_bull2").GetComponent<Rigidbody2D>();
        snd = transform.Find("karoseria/snd").GetComponent<AudioSource>();
        bod_tahania = karo.Find("farba01/bod_tahania");
        // Adds one to the shared _game.to_destroy count.
        _game.to_destroy++;
        infopanel = GameObject.Find("infopanel_transporter").GetComponent<RectTransform>();
        // The panel slides to y -45 after one second, then returns to 160 five seconds after that
        // slide ends.
        LeanTween.moveY(infopanel, -45, 0.3f).setDelay(1).setOnComplete(() => { LeanTween.moveY(infopanel, 160, 0.3f).setDelay(5); });


        kadencia_zaloha = kadencia;


        strely_skript = GameObject.Find("strely").GetComponent<vytvor_strely_skript>();
        ustie = transform.Find("karoseria/farba01/tank_hlava/delo01/hlaven01");
        delo = transform.Find("karoseria/farba01/tank_hlava/delo01").gameObject;
    }

    void FixedUpdate()
    {

        if (aktivacia == false)
        {
            if (Mathf.Abs(karo.position.x - rex.transform.position.x) < min_vzd_x)
            {
                aktivacia = true;
                print("aktivujem tank");
            }
        }

        //brzd pred rexom
        vzd = Mathf.Abs(rex.transform.position.x - karo.transform.position.x);
        // This fires only on the step where the distance crosses from above 10 to below it, for
        // example 10.3 and then 9.8. Because vzd_zaloha starts at 0, it cannot fire on the first
        // step. The flag allows one stop per direction until the next turnaround clears it.
        if (vzd < 10 && vzd_zaloha > 10 && uz_zastavil_v_tomto_smere == false && GetComponent<auto_skript>().zivot > 0)
        {
            karo_rb.velocity = Vector2.zero;
            uz_zastavil_v_tomto_smere = true;
            ochromeny = true;

            //vystrel z kanona 2x
            float pauza = 1f;

            // Shots are scheduled at 1 and 4 seconds, and movement resumes at 6 seconds.
            LeanTween.delayedCall(pauza, () =>
            {
                vystrel();
            });
            LeanTween.delayedCall(4 * pauza, () =>
            {
                vystrel();
            });
            LeanTween.delayedCall(pauza * 6, () =>
            {
                ochromeny = false;
            });

        }
        vzd_zaloha = vzd;
        if (ochromeny)
        {
            // Vertical velocity is kept so the body still falls while it is held in place.
            karo_rb.velocity = new Vector2(0, karo_rb.velocity.y);
        }

        // Speeds from 0 to 10 map onto 0 to 1, so pitch runs from 0.6 at rest to 2 at speed 10 or
        // more.
        var normalizovana_rychlost = Mathf.InverseLerp(0, 10, karo_rb.velocity.magnitude);
        if (ochromeny == false)
        {
            snd.pitch = Mathf.Lerp(0.6f, 2, normalizovana_rychlost);
        }
        else
        {
            snd.pitch = 0.4f;
        }




        //zakladny pohyb sem tam
        if (aktivacia==true && ochromeny==false)
        {
            // Force is added only below speed 7, which caps the self-driven speed.
            if(karo_rb.velocity.magnitude<7)
            {
                // The force's sign is opposite to smer, so smer 1 pushes toward negative x.
                karo_rb.AddForceAtPosition(new Vector2(rychlost * -smer, 0), bod_tahania.position);
            }

            //obrat sa
            if (karo.position.x < rex.transform.position.x - 20 && smer == 1)
            {
                // Passing 20 units beyond the rex reverses the push and re-arms the one-time stop.
                uz_zastavil_v_tomto_smere = false;
                smer = -1;
                // Mirrors the body sprite while keeping its scale of 2.
                karo.Find("farba01").localScale = 2 * new Vector2(-1, 1);
            }
            if (karo.position.x > rex.transform.position.x + 20 && smer == -1)
            {
                uz_zastavil_v_tomto_smere = false;
                smer = 1;
                karo.Find("farba01").localScale = 2 * new Vector2(1, 1);
            }
        }

        //vyrovnavaj sa vo vzduchu
        float uhol = karo.rotation.eulerAngles.z;
        // Euler z comes in the range 0 to 360 and is mapped to -180 to 180. For example, 350
        // becomes -10, giving a torque of 300 * 0.1 = 30 back toward level.
        if (uhol > 180)
        {
            uhol -= 360;
        }
        if (uhol < -180)
        {
            uhol += 360;
        }

        karo_rb.AddTorque(rychlost_vyrovnavania * (-uhol / 100f));

    }

    void vystrel()
    {
        // Delayed calls can run after this object is destroyed. Unity's overloaded null check
        // catches that case and skips the shot.
        if (this == null)
        {
            return;
        }

        // Fires a type 1 guided enemy rocket that inherits the body's velocity.
        strely_skript.vypusti_raketu(ustie.gameObject, 1, false, karo_rb.velocity, true);
        _moje.vytvor_objekt("vybuch_moj_velmi_maly2", ustie.position, 0);
    }


}
