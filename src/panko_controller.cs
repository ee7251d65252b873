/*
 * Drives one panko character frame by frame: it wakes it by distance to the rex's mieritko point,
 * moves and faces it, fires the selected weapon, and swaps the animated skeleton for a physics
 * ragdoll copy when zivot crosses a threshold. FixedUpdate calls the helpers in a fixed order and
 * returns early while the character is inactive or lying as a ragdoll. Shared flags (facing_right,
 * padanie, podknutie, berem_pusku, dvihanie_pusky) and the settings component nastavenie tie the
 * steps together. Once knocked down, an armed panko sets stratenec on waking, walks to its dropped
 * gun, picks it up and only then shoots again.
 */
using UnityEngine;


public class panko_controller : MonoBehaviour
{
    /// <summary>
    /// Value of zivot as of the previous FixedUpdate; kontroluj_zivot compares against it to detect
    /// damage and threshold crossings, so it must be rewritten at the end of every check.
    /// </summary>
    [HideInInspector] public float zivot_zaloha;
    [HideInInspector] public float zivot = 100f;

    /// <summary>
    /// Forward speed cap; Start2 scales it by a random 0.8–1.2 factor (5 becomes 4 to 6), and
    /// nastav_polohu_policajt lowers it to 1 for good once dc.zivot drops to zero or below.
    /// </summary>
    float max_rychlost = 5f;
    float max_rychlost_dozadu = 2f;
    [HideInInspector] public bool prave_zrany;

    public bool aktivny;
    public bool odpadnuty;

    /// <summary>
    /// Horizontal distance band kept from mieritko by nastav_polohu_policajt; this class itself
    /// writes these two only in the samovrah case.
    /// </summary>
    [HideInInspector] public float vzd_min;
    [HideInInspector] public float vzd_max;
    /// <summary>
    /// Seconds since the band was last refreshed; starts negative so characters do not all refresh
    /// together.
    /// </summary>
    float casovac_nastavenia_vzd;

    /// <summary>
    /// Remaining rest time of the ragdoll before the character gets up; above zero means it is
    /// currently knocked down.
    /// </summary>
    float trvanie_odpadnutia;
    float trvanie_odpadnutia_default = 2.5f;
    nastav_panka_skript nastavenie;

    GameObject arm_ik;
    GameObject arm2_ik;
    GameObject w_arm_ik;
    GameObject w_arm2_ik;
    public Transform mieritko;
    Transform zbran;
    Transform zbran_akt;
    Transform w_arm_bone;
    Transform w_arm2_bone;
    Transform head;
    public Transform bones;
    public Transform iks;

    Animator anim;
    Rigidbody2D rb;

    float rychlost;
    float rychlost2;
    float rychlost_y;
   

    bool facing_right = true;
    float smer = 1f;

    float vzd_stred;

    dotyk_skript dotyk_pad_skript;
    bool padanie;

    /// <summary>
    /// ragdoll is the inactive template inside this object; it is posed from the skeleton and
    /// cloned into ragdoll2 on each knockdown.
    /// </summary>
    GameObject ragdoll;
    GameObject hip_ragdoll;
    GameObject torso_ragdoll;
    GameObject head_ragdoll;
    GameObject arm_ragdoll;
    GameObject lowerarm_ragdoll;
    GameObject hand_ragdoll;
    GameObject arm2_ragdoll;
    GameObject lowerarm2_ragdoll;
    GameObject hand2_ragdoll;
    GameObject leg_ragdoll;
    GameObject lowerleg_ragdoll;
    GameObject foot_ragdoll;
    GameObject leg2_ragdoll;
    GameObject lowerleg2_ragdoll;
    GameObject foot2_ragdoll;

    /// <summary>
    /// Live ragdoll clone; non-null exactly while the character lies knocked down, which
    /// urci_odpadnutie turns into odpadnuty.
    /// </summary>
    public GameObject ragdoll2;
    GameObject hip_ragdoll2;
    [HideInInspector] public GameObject torso_ragdoll2;
    GameObject puska;
    GameObject ustie;
    /// <summary>
    /// Dropped copy of the weapon, thrown out on knockdown and later walked to by a stratenec
    /// panko.
    /// </summary>
    GameObject puska_ragdoll;
    vytvor_strely_skript strely_skript;
    GameObject rex;
    dino_controller dc;
    float vzd_rex;
    PlaySound ps;
    GameObject lifebar;
    [HideInInspector] public GameObject flames;
    [HideInInspector] public bool smrt_uhorenim;
    float cas_posledneho_vystrelu_rakety;
    dotyk_pata dotyk_pata;
    [HideInInspector] public GameObject policecar_karo;
    zoradovac_pankov zoradovac_pankov; //script na preusporiadavanie pankov pri strielani (aby sa do seba nestrielali)
    float timer_strielanie;
    /// <summary>
    /// Name of the layer last set on this character; switched back to panko_vpredu once it has left
    /// policecar_karo.
    /// </summary>
    [HideInInspector] public string aktualna_hladina = "panko_vpredu";

    bool panko_po_well_done_zoradeny;
    bool sipka_ukazana;

    Transform border_left;
    Transform border_right;
    Transform border_top;

    _game _game;


    float timer_strielanie_default = 0.4f;


    Transform cumitko;
    bool podknutie;
    bool zbran_poriadne_nastavena;

    bool striela_davku;

    bool berem_pusku;
    bool dvihanie_pusky;



    bool sipka_zamaskovana_na_konci;

    /// <summary>
    /// Start only forwards to Start2, which is public so the same setup can be run again from
    /// elsewhere.
    /// </summary>
    private void Start()
    {
        Start2();
    }

    public void Start2()
    {

        // Seeding the previous value with the current one keeps kontroluj_zivot from treating the
        // first frame as a hit.
        zivot_zaloha = zivot;
        ps = transform.Find("gramec").GetComponent<PlaySound>();


        nastavenie = GetComponent<nastav_panka_skript>();
        arm_ik = transform.Find("iks/arm_ik").gameObject;
        arm2_ik = transform.Find("iks/arm2_ik").gameObject;
        w_arm_ik = transform.Find("iks/w_arm_ik").gameObject;
        w_arm2_ik = transform.Find("iks/w_arm2_ik").gameObject;
        w_arm_bone = transform.Find("bones/hip_bone/torso_bone/w_arm_bone");
        w_arm2_bone = transform.Find("bones/hip_bone/torso_bone/w_arm2_bone");

        // Needs nastavenie assigned above, because the weapon path is built from typ_zbran_string.
        nastav_zbran();

        w_arm_ik.SetActive(false);
        w_arm2_ik.SetActive(false);
        head = transform.Find("bones/hip_bone/torso_bone/head_bone/head_pref");
        bones = transform.Find("bones");
        iks = transform.Find("iks");

        // nastav_prvu_animaciu fetches the Animator itself, since anim is only assigned a few
        // lines further down.
        if (nastavenie.zmrznuty == false)
        {
            nastav_prvu_animaciu();
        }
        // A negative world X scale means the prefab was placed mirrored, so the character starts
        // facing left.
        if (transform.lossyScale.x < 0)
        {
            facing_right = false;
        }

        anim = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();

        dotyk_pad_skript = transform.Find("detektor_pad").GetComponent<dotyk_skript>();

        ragdoll = transform.Find("ragdoll").gameObject;
        // Each ragdoll part is looked up by appending typ_string, so only the sprite variant
        // matching this character type is cached.
        hip_ragdoll = ragdoll.transform.Find("hip_ragdoll/hip_pref/hip" + nastavenie.typ_string).gameObject;
        torso_ragdoll = ragdoll.transform.Find("torso_ragdoll/torso_pref/torso" + nastavenie.typ_string).gameObject;
        head_ragdoll = ragdoll.transform.Find("head_ragdoll/head_pref/head" + nastavenie.typ_string).gameObject;
        arm_ragdoll = ragdoll.transform.Find("arm_ragdoll/arm_pref/arm" + nastavenie.typ_string).gameObject;
        lowerarm_ragdoll = ragdoll.transform.Find("lowerarm_ragdoll/lowerarm_pref/lowerarm" + nastavenie.typ_string).gameObject;
        hand_ragdoll = ragdoll.transform.Find("hand_ragdoll/hand_pref/hand" + nastavenie.typ_string).gameObject;

        arm2_ragdoll = ragdoll.transform.Find("arm2_ragdoll/arm_pref/arm" + nastavenie.typ_string).gameObject;
        lowerarm2_ragdoll = ragdoll.transform.Find("lowerarm2_ragdoll/lowerarm_pref/lowerarm" + nastavenie.typ_string).gameObject;
        hand2_ragdoll = ragdoll.transform.Find("hand2_ragdoll/hand_pref/hand" + nastavenie.typ_string).gameObject;

        leg_ragdoll = ragdoll.transform.Find("leg_ragdoll/leg_pref/leg" + nastavenie.typ_string).gameObject;
        lowerleg_ragdoll = ragdoll.transform.Find("lowerleg_ragdoll/lowerleg_pref/lowerleg" + nastavenie.typ_string).gameObject;
        foot_ragdoll = ragdoll.transform.Find("foot_ragdoll/foot_pref/foot" + nastavenie.typ_string).gameObject;
        leg2_ragdoll = ragdoll.transform.Find("leg2_ragdoll/leg_pref/leg" + nastavenie.typ_string).gameObject;
        lowerleg2_ragdoll = ragdoll.transform.Find("lowerleg2_ragdoll/lowerleg_pref/lowerleg" + nastavenie.typ_string).gameObject;
        foot2_ragdoll = ragdoll.transform.Find("foot2_ragdoll/foot_pref/foot" + nastavenie.typ_string).gameObject;

        strely_skript = GameObject.Find("strely").GetComponent<vytvor_strely_skript>();
        rex = GameObject.Find("trex").gameObject;
        dotyk_pata = rex.transform.Find("trex_anim/iks/r_foot_ik/r_toes_ik/detektor_pata").GetComponent<dotyk_pata>();
        mieritko = rex.transform.Find("trex_anim/hips/spine/neck/head/mieritko").transform;
        dc = rex.GetComponent<dino_controller>();
        lifebar = transform.Find("lifebar").gameObject;
        flames = transform.Find("flames").gameObject;

        // Each instance gets its own speeds, e.g. 2 for backing off becomes anywhere from 1.6 to
        // 2.4.
        max_rychlost *= Random.Range(0.8f, 1.2f);
        max_rychlost_dozadu *= Random.Range(0.8f, 1.2f);

        // First band refresh in nastav_polohu_policajt becomes possible after 3 to 7 seconds,
        // depending on this random start.
        casovac_nastavenia_vzd = Random.Range(-4f, 0f);
        timer_strielanie = 0f;

        zoradovac_pankov = GameObject.Find("pankovia").GetComponent<zoradovac_pankov>();
        // Registers this character in the shared list that zoradovac_pankov works on.
        zoradovac_pankov.pankovia.Add(gameObject);
        _game = Camera.main.GetComponent<_game>();

        border_top = GameObject.Find("objekty/border_top").transform;
        border_left = GameObject.Find("objekty/border_left").transform;
        border_right = GameObject.Find("objekty/border_right").transform;
        // The character passes through the left and right borders; kontroluj_mimo_border detects
        // the crossing by position instead.
        Physics2D.IgnoreCollision(GetComponent<Collider2D>(), border_left.GetComponent<Collider2D>());
        Physics2D.IgnoreCollision(GetComponent<Collider2D>(), border_right.GetComponent<Collider2D>());

        // A zmrznuty or neviditelny character gets no FixedUpdate and no physics; neviditelny also
        // hides its skeleton and IK targets.
        if(nastavenie.zmrznuty)
        {
            enabled = false;
            GetComponent<Rigidbody2D>().simulated = false;
        }

        if (nastavenie.neviditelny)
        {
            enabled = false;
            GetComponent<Rigidbody2D>().simulated = false;
            bones.gameObject.SetActive(false);
            iks.gameObject.SetActive(false);

        }
    }

    /// <summary>
    /// Resolves the active weapon object, its puska sprite and muzzle ustie from typ_zbran_string;
    /// called again from zacni_strielanie before the first shot so a later change of weapon type is
    /// picked up.
    /// </summary>
    public void nastav_zbran()
    {
        zbran = transform.Find("bones/hip_bone/torso_bone/zbran");
        zbran_akt = zbran.transform.Find("zbran" + nastavenie.typ_zbran_string);
        puska = zbran.transform.Find("zbran" + nastavenie.typ_zbran_string + "/w_arm_bone/w_lowerarm_bone/w_hand_bone/puska").gameObject;
        ustie = puska.transform.Find("ustie").gameObject;
    }

    /// <summary>
    /// Runs every physics step; the order matters, since activation, zivot checks and the knockdown
    /// state are settled before any movement or shooting is attempted.
    /// </summary>
    private void FixedUpdate()
    {
        vzd_rex = Mathf.Abs(transform.position.x - rex.transform.position.x);

        pocitaj_trvanie_odpadnutia();

        // Off-screen by more than the given margin, the skeleton and IK targets are switched off;
        // this is skipped while a ragdoll is out, because odpadni and preber_sa manage bones then.
        if (ragdoll2 == null)
        {
            if (!_moje.on_screen(transform, 2f))
            {
                if (bones.gameObject.activeSelf == true)
                {
                    bones.gameObject.SetActive(false);
                    iks.gameObject.SetActive(false);
                }
            }
            else
            {
                if (bones.gameObject.activeSelf == false)
                {
                    bones.gameObject.SetActive(true);
                    iks.gameObject.SetActive(true);
                }



            }
        }

        kontroluj_mimo_border();
        nastav_aktivnost();
        kontroluj_zivot();
        urci_odpadnutie();
        // Inactive characters only get the checks above; knocked-down ones additionally get the
        // ragdoll spin but nothing after it.
        if (aktivny == false) { return; }
        nastav_padanie_ragdoll();
        if (odpadnuty == true) { return; }


        nastav_orientaciu_policajt();
        nastav_orientaciu_stratenec();
        nastav_orientaciu_clovek();
        mierenie();
        nastav_polohu_policajt();
        nastav_strielanie();
        nastav_polohu_stratenec();
        nastav_polohu_clovek();
        urci_rychlost();
        nastav_padanie();

        nastav_dvihanie_pusky();

        nastav_odpadnutie_rozpucenim(); //hodnoti, ci bol panko rozpuceny trexom

        nastav_hladinu_podla_vystupenia_z_policecar();

        cekuj_ukazanie_sipky();
        
    }

    /// <summary>
    /// While policecar_karo is set, pushes the character sideways away from the car at 6 units per
    /// second; Mathf.Sign gives 1 for an exact overlap, so it then goes right. Past 2.5 units the
    /// car reference is cleared and the layer switched.
    /// </summary>
    private void nastav_hladinu_podla_vystupenia_z_policecar()
    {
        if (policecar_karo != null)
        {
            int smer = (int)Mathf.Sign(transform.position.x - policecar_karo.transform.position.x);

            rb.velocity = new Vector2(smer * 6f, rb.velocity.y);

            if(Vector2.Distance(policecar_karo.transform.position, transform.position) > 2.5f)
            {
                policecar_karo = null;
                _moje.zmen_hladinu(gameObject, "panko_vpredu");
                aktualna_hladina = "panko_vpredu";
            }
        }
    }

    /// <summary>
    /// Derives odpadnuty purely from whether a ragdoll clone exists.
    /// </summary>
    private void urci_odpadnutie()
    {
        if (ragdoll2 != null)
        {
            odpadnuty = true;
        }
        else
        {
            odpadnuty = false;
        }
    }
    /// <summary>
    /// Damage scales down with koef_vydrz: at 1 it removes 51, so from 100 the character drops to
    /// 49. The early return in FixedUpdate once ragdoll2 exists keeps this from repeating while it
    /// lies.
    /// </summary>
    private void nastav_odpadnutie_rozpucenim()
    {
        if(dotyk_pata.rozpucenec == gameObject)
        {
            zivot -= 51f / nastavenie.koef_vydrz;
            odpadni();
        }
    }

    /// <summary>
    /// Aims the weapon, head and whole skeleton at mieritko, or at the dropped gun while stratenec;
    /// within 0.2 units of the target the previous aim is kept.
    /// </summary>
    private void mierenie()
    {
        if (nastavenie.kukanie_na_rexa == false) { return; }
        if(nastavenie.stratenec == false) {cumitko = mieritko;} else { cumitko = puska_ragdoll.transform; }

        if (Vector2.Distance(cumitko.position, zbran.position) < 0.2f) { return; }

        // Angle from the weapon pivot to the target in degrees; when facing left it is shifted by
        // 180 and wrapped into −180..180, e.g. a target straight left gives 180 + 180 = 360, which
        // wraps to 0.
        float angle = Mathf.Atan2(cumitko.position.y - zbran.position.y, cumitko.position.x - zbran.position.x) * 180 / Mathf.PI;
        if (facing_right == false) { angle = angle + 180; }
        if (angle > 180) { angle -= 360; }
        if (angle < -180) { angle += 360; }

        // Unarmed characters do not aim, yet still get their head and bones reset below.
        if (nastavenie.typ_zbran == 0) { angle = 0; }

        // The head follows half of the angle and the whole skeleton a quarter; at 40 degrees
        // facing right the head gets 110 and bones 10. The head offset is +90 or −90 depending on
        // facing.
        if (facing_right)
        {
            zbran.rotation = Quaternion.Euler(0f, 0f, angle);
            head.rotation = Quaternion.Euler(0f, 0f, (angle * 0.5f) + 90f);
            bones.rotation = Quaternion.Euler(0f, 0f, angle * 0.25f);
        }
        else
        {
            zbran.rotation = Quaternion.Euler(0f, 0f, angle);
            head.rotation = Quaternion.Euler(0f, 0f, (angle * 0.5f) - 90f);
            bones.rotation = Quaternion.Euler(0f, 0f, angle * 0.25f);
        }
    }


    /// <summary>
    /// Armed characters turn toward mieritko; toleruj_y is a horizontal dead zone of 0.5 units,
    /// dropped to 0 when the target is below the character, so small swings over its head do not
    /// make it flip back and forth.
    /// </summary>
    private void nastav_orientaciu_policajt()
    {
        if (nastavenie.typ_zbran == 0) { return; }
        if (nastavenie.stratenec == true) { return; }
        if (berem_pusku == true) { return; }

        float toleruj_y = 0.5f;
        if (mieritko.position.y < transform.position.y) { toleruj_y = 0f; }

        if (mieritko.position.x < (transform.position.x - toleruj_y) && facing_right)
        {
            facing_right = false;
            transform.localScale = new Vector3(-1f, 1f, 1f);
        }

        if (mieritko.position.x > (transform.position.x + toleruj_y) && !facing_right)
        {
            facing_right = true;
            transform.localScale = new Vector3(1f, 1f, 1f);
        }

    }

    /// <summary>
    /// A stratenec turns toward its dropped gun with a 0.1 dead zone; if that gun no longer exists,
    /// the character becomes unarmed (typ 0, "00") instead.
    /// </summary>
    private void nastav_orientaciu_stratenec()
    {
        if (nastavenie.typ_zbran == 0) { return; }
        if (nastavenie.stratenec == false) { return; }
        if (puska_ragdoll == null)
        {
            nastavenie.stratenec = false;
            nastavenie.typ_zbran = 0;
            nastavenie.typ_zbran_string = "00";
            return;
        }

        float toleruj_y = 0.1f;

        if (puska_ragdoll.transform.position.x < (transform.position.x - toleruj_y) && facing_right)
        {
            facing_right = false;
            transform.localScale = new Vector3(-1f, 1f, 1f);
        }

        if (puska_ragdoll.transform.position.x > (transform.position.x + toleruj_y) && !facing_right)
        {
            facing_right = true;
            transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }

    /// <summary>
    /// Unarmed, non-samovrah characters turn away from mieritko and may stumble when they do;
    /// samovrah ones face toward it with no stumble. Static characters and those mid-stumble are
    /// left alone.
    /// </summary>
    private void nastav_orientaciu_clovek()
    {
        if (nastavenie.typ_zbran > 0) { return; }
        if(nastavenie.statik == true) { return; }
        if(podknutie == true) { return; }

        float toleruj_y = 0.5f;
        if (mieritko.position.y < transform.position.y) { toleruj_y = 0f; }



        if (nastavenie.samovrah == false)
        {

            if (mieritko.position.x < (transform.position.x - toleruj_y) && !facing_right)
            {
                facing_right = true;
                transform.localScale = new Vector3(1f, 1f, 1f);
                podkni_sa(); //ak sa otoci
            }

            if (mieritko.position.x > (transform.position.x + toleruj_y) && facing_right)
            {
                facing_right = false;
                transform.localScale = new Vector3(-1f, 1f, 1f);
                podkni_sa(); //ak sa otoci
            }
        }

        if (nastavenie.samovrah)
        {
            if (mieritko.position.x < (transform.position.x - toleruj_y))
            {
                facing_right = false;
                transform.localScale = new Vector3(-1f, 1f, 1f);
            }

            if (mieritko.position.x > (transform.position.x + toleruj_y))
            {
                facing_right = true;
                transform.localScale = new Vector3(1f, 1f, 1f);
            }


        }


    }

    private void podkni_sa() //ak sa otoci do strany
    {
        // Random.Range with ints excludes the upper bound, so values 1 to 4 come out and only 1
        // continues: a stumble on roughly one turn in four.
        if (Random.Range(1, 5) > 1) { return; }
        if (anim_isplaying("panko_stumble_back")) { return; }
        if (anim_isplaying("panko_plazenie_loop")) { return; }
        if (anim_isplaying("panko_crawling_loop")) { return; }
        if (anim_isplaying("panko_plazenie")) { return; }
        if (anim_isplaying("panko_crawling")) { return; }

        // podknutie blocks further turning until koniec_podknutia clears it; the facing is flipped
        // back so the stumble plays facing the way it faced before the turn.
        podknutie = true;
        anim.SetTrigger("goto_panko_stumble_back");

        if (facing_right)
        {
            facing_right = false;
            transform.localScale = new Vector3(-1f, 1f, 1f);
        }
        else
        {
            facing_right = true;
            transform.localScale = new Vector3(1f, 1f, 1f);
        }

    }

    private void koniec_podknutia()
    {
        podknutie = false;
    }

    /// <summary>
    /// Wakes the character once mieritko comes within vzd_aktivny in front or vzd_aktivny_zozadu
    /// behind, measured on X only. Example: facing right, target 3 units to the right, vzd_aktivny
    /// 5, so it activates. Once aktivny, this returns immediately.
    /// </summary>
    private void nastav_aktivnost()
    {
        if(aktivny == true) { return; }

        float vzd = mieritko.position.x - transform.position.x;

        float vzd_vertikalna = Mathf.Abs(rex.transform.position.y - transform.position.y);
        // In a poschodova_levelka, a rex more than 2.5 units higher or lower never wakes the
        // character.
        if(_game.poschodova_levelka == true && vzd_vertikalna > 2.5f) { return; }

        if ( 
                    (vzd > 0f && facing_right == true) 
                ||  (vzd < 0f && facing_right == false) 
            )
        {
            if (Mathf.Abs(vzd) < nastavenie.vzd_aktivny)
            {
                aktivny = true;
                // Static characters without a prva_animacia keep their Animator off even after
                // waking.
                if (nastavenie.statik == false || nastavenie.prva_animacia != null) { anim.enabled = true; }
            }
        }


        if (
                    (vzd > 0f && facing_right == false)
                ||  (vzd < 0f && facing_right == true)
            )
        {
            if (Mathf.Abs(vzd) < nastavenie.vzd_aktivny_zozadu)
            {
                aktivny = true;
                if (nastavenie.statik == false || nastavenie.prva_animacia != null) { anim.enabled = true; }
            }
        }

        // Any samba animation is replaced by panko_idle the moment the character wakes.
        if(aktivny)
        {
            if(anim_isplaying("panko_samba") || anim_isplaying("panko_samba2"))
            {
                anim.Play("panko_idle");
            }
        }
    }

    /// <summary>
    /// Keeps an armed character inside its distance band from mieritko: it is pushed forward beyond
    /// vzd_max, its forward motion is stopped between vzd_min and the band's midpoint, and it is
    /// pushed backward below vzd_min. Between midpoint and vzd_max no force is applied.
    /// </summary>
    private void nastav_polohu_policajt()
    {
        if (nastavenie.typ_zbran == 0) { return; }
        if (padanie) { return; }
        if (nastavenie.statik == true) { return; }
        if (nastavenie.stratenec == true) { return; }
       
        if (anim_isplaying("panko_zober_pusku")) { return; }
        if (dc.zivot <= 0f && _moje.on_screen(transform, 10f) == false) { return;  }


        // After 3 seconds the refresh is rolled each step and the timer resets only on a
        // successful roll, so refreshes keep arriving at random.
        casovac_nastavenia_vzd += Time.deltaTime;
        if (casovac_nastavenia_vzd > 3f)
        {
            if( (_moje.random_range(1, 4) == 1 && dc.zivot > 0f) || (_moje.random_range(1, 25) == 1 && dc.zivot <= 0f))
            {
                casovac_nastavenia_vzd = 0f;
                zoradovac_pankov.nastav_vzdialenosti(gameObject);
            }
        }

        // A single extra refresh once well_done_vybehlo turns true.
        if (_game.well_done_vybehlo && panko_po_well_done_zoradeny == false)
        {
            panko_po_well_done_zoradeny = true;
            zoradovac_pankov.nastav_vzdialenosti(gameObject);
        }

        if (nastavenie.samovrah == true)
        {
            vzd_min = 0f;
            vzd_max = 0.5f;
        }

        smer = 1f;
        if (facing_right == false) { smer = -1f; }

        float vzd = Mathf.Abs(mieritko.position.x - transform.position.x);
        // With the rex down, the speed cap becomes 1 for the rest of this character's life, and
        // any running animation has its horizontal velocity zeroed.
        if(dc.zivot <= 0f) //ak uz dino nemoze bojovat, policajti sa len pomaly motaju okolo
        {
            max_rychlost = 1f;
            if(anim_isplaying("panko_run"))
            {
                rb.velocity = new Vector2(0f, rb.velocity.y);
            }
        }

        if (vzd > vzd_max && rychlost < max_rychlost)
        {
            rb.AddForce(Vector2.right * smer * 20f);
        }

        if (rychlost > max_rychlost)
        {
            // Scales the whole velocity vector, vertical part included, so that its length equals
            // the cap.
            rb.velocity = rb.velocity.normalized * max_rychlost;
        }

        // Worked case: vzd_min 2 and vzd_max 4 give a midpoint of 3; at 2.5 forward velocity is
        // zeroed, at 1.5 the character is pushed back and capped at max_rychlost_dozadu.
        vzd_stred = (vzd_min + vzd_max) / 2f;

        if (vzd < vzd_stred && vzd > vzd_min)
        {
            if (rb.velocity.x * smer > 0f)
            {
                rb.velocity = new Vector2(0f, rb.velocity.y);
            }
        }

        if (vzd < vzd_min)
        {
            rb.AddForce(Vector2.right * smer * -20f);
            if (rychlost > max_rychlost_dozadu)
            {
                rb.velocity = rb.velocity.normalized * max_rychlost_dozadu;
            }
        }

    }


    /// <summary>
    /// Shooting happens only while within 2 units of the screen, not falling, armed, not hunting a
    /// dropped gun, not picking one up, and before the level is won.
    /// </summary>
    private void nastav_strielanie()
    {
        if (nastavenie.typ_zbran == 0) { return; }
        if (padanie) { return; }
        if (nastavenie.stratenec == true) { return; }
        if (anim_isplaying("panko_zober_pusku")) { return; }
        if(_game.well_done_vybehlo) { return; }

        float vzd = Mathf.Abs(mieritko.position.x - transform.position.x);
        if (_moje.on_screen(transform, 2f))
        {
            zacni_strielanie();
        }

    }

    /// <summary>
    /// Every 0.4 seconds of fixed time, one random roll decides whether to fire. Types 1 and 2 fire
    /// single shots, 3, 4 and 6 fire bursts, 5 a shotgun spread, and 7 a rocket at least 2 seconds
    /// after the previous one. Firing stops once dc.zivot is below −25.
    /// </summary>
    private void zacni_strielanie()
    {
        if (dc.zivot < -25f) { return; }

        // One-time refresh of the weapon references before the first shot.
        if (zbran_poriadne_nastavena == false)
        {
            zbran_poriadne_nastavena = true;
            nastav_zbran();
        }

        timer_strielanie -= Time.deltaTime;

        if (timer_strielanie < 0f)
        {
            timer_strielanie = timer_strielanie_default;


            if (nastavenie.typ_zbran <= 2 && _moje.random_range(1, 3) == 1)
            {
                zbran_akt.GetComponent<Animator>().Play("vystrel");

                if (nastavenie.typ_zbran == 1)
                {
                    strely_skript.vypusti_strelu(ustie, 1, false, rb.velocity, 0.5f);
                    ps.zahraj_shot("vystrel01");
                }
                if (nastavenie.typ_zbran == 2)
                {
                    strely_skript.vypusti_strelu(ustie, 2, false, rb.velocity, 0.5f);
                    ps.zahraj_shot("vystrel02");
                }
            }

            //--------------------------------

            if (nastavenie.typ_zbran == 3 && _moje.random_range(1, 3) == 1)
            {
                vypusti_davku(4 + _moje.random_range(0, 4), 0.15f);
            }

            if (nastavenie.typ_zbran == 4 && _moje.random_range(1, 3) == 1)
            {
                vypusti_davku(8 + _moje.random_range(0, 4), 0.125f);
            }

            if (nastavenie.typ_zbran == 5 && _moje.random_range(1, 4) == 1)
            {
                zbran_akt.GetComponent<Animator>().Play("vystrel");
                vypusti_broky(5);
                ps.zahraj_shot("vystrel05");
            }


            if (nastavenie.typ_zbran == 6 && _moje.random_range(1, 3) == 1)
            {
                vypusti_davku(15 + _moje.random_range(0, 10), 0.1f);
            }

            //--------------------------------

            if (nastavenie.typ_zbran == 7 && _moje.random_range(1, 5) == 1 && Time.time > cas_posledneho_vystrelu_rakety + 2f)
            {
                cas_posledneho_vystrelu_rakety = Time.time;
                zbran_akt.GetComponent<Animator>().Play("vystrel");
                strely_skript.vypusti_raketu(ustie, 2, false, rb.velocity, true);
                ps.zahraj_shot("vystrel08");
                ps.zahraj_shot("buch");
                // The buch particle system is optional on the muzzle, so it is looked up before
                // being played.
                if(ustie.transform.Find("buch") != null)
                {
                    ustie.transform.Find("buch").GetComponent<ParticleSystem>().Play();
                }
            }

        }
    }

    /// <summary>
    /// Schedules pocet_nabojov shots with LeanTween, each kadencia seconds apart: 6 shots at 0.15
    /// seconds land at 0, 0.15 … 0.75 seconds. striela_davku blocks a new burst until a final call
    /// at pocet_nabojov × kadencia clears it.
    /// </summary>
    private void vypusti_davku(int pocet_nabojov, float kadencia)
    {
        if (striela_davku) { return; }
        striela_davku = true;

        for (int i = 0; i < pocet_nabojov; i++)
        {
            LeanTween.delayedCall(i * kadencia, () =>
            {
                // Each delayed shot rechecks state at fire time, so a burst stops if the character
                // was hit, knocked down, lost its weapon or moved more than 0.5 units off screen
                // meanwhile.
                if (zbran_akt != null && odpadnuty == false && prave_zrany == false)
                {
                    if (_moje.on_screen(transform, 0.5f))
                    {
                        zbran_akt.GetComponent<Animator>().Play("vystrel");

                        if (nastavenie.typ_zbran == 3)
                        {
                            strely_skript.vypusti_strelu(ustie, 1, false, rb.velocity, 0.25f);
                            ps.zahraj_shot("vystrel03");
                        }

                        if (nastavenie.typ_zbran == 4)
                        {
                            strely_skript.vypusti_strelu(ustie, 2, false, rb.velocity, 0.25f);
                            ps.zahraj_shot("vystrel04");
                        }

                        if (nastavenie.typ_zbran == 6)
                        {
                            strely_skript.vypusti_strelu(ustie, 3, false, rb.velocity, 0.25f);
                            ps.zahraj_shot("vystrel06");
                        }
                    }
                }

            });
        }

        LeanTween.delayedCall(pocet_nabojov * kadencia, () =>
        {
            striela_davku = false;
        });

    }

    /// <summary>
    /// Fires a fan by temporarily rotating the muzzle 6 degrees per pellet around its original
    /// angle, then restoring it. For 5 pellets the centre offset is 4 × 6 / 2 = 12, giving −12, −6,
    /// 0, 6 and 12 degrees; integer division makes 4 pellets −9, −3, 3, 9.
    /// </summary>
    void vypusti_broky(int pocet_brokov)
    {
        float povodny_uhol = ustie.transform.rotation.eulerAngles.z;
        Quaternion povodna_rotacia = ustie.transform.rotation;

        for (int i = 0; i < pocet_brokov; i++)
        {
            ustie.transform.rotation = Quaternion.Euler(povodna_rotacia.eulerAngles.x, povodna_rotacia.eulerAngles.y, povodny_uhol + (i * 6) - ((pocet_brokov - 1) * 6 / 2));
            strely_skript.vypusti_strelu(ustie, 3, false, rb.velocity, 0.25f);
        }

        ustie.transform.rotation = povodna_rotacia;
    }

    /// <summary>
    /// Walks a stratenec toward its dropped gun; within 0.1 units horizontally it picks the gun up
    /// if it is less than 1.5 units higher or lower, otherwise it gives up and becomes unarmed. No
    /// force is added while a rise animation plays.
    /// </summary>
    private void nastav_polohu_stratenec()
    {
        if (nastavenie.typ_zbran == 0) { return; }
        if (padanie) { return; }
        if (nastavenie.statik == true) { return; }
        if (nastavenie.stratenec == false) { return; }
        if (anim_isplaying("panko_zober_pusku")) { return; }

        smer = 1f;
        if (facing_right == false) { smer = -1f; }

        float vzd_x = puska_ragdoll.transform.position.x - transform.position.x;
        float vzd_y = transform.position.y - puska_ragdoll.transform.position.y;



        if (Mathf.Abs(vzd_x) > 0.1f && rychlost < max_rychlost)
        {
            if(anim_isplaying("panko_rise_chrbat") == false && anim_isplaying("panko_rise_brucho") == false)
            {
                rb.AddForce(Vector2.right * smer * 20f);
            }
  
        }

        if (rychlost > max_rychlost)
        {
            rb.velocity = rb.velocity.normalized * max_rychlost;
        }

        if (Mathf.Abs(vzd_x) < 0.1f)
        {

            if (anim_isplaying("panko_zober_pusku") == false && berem_pusku == false)
            {
                if (Mathf.Abs(vzd_y) < 1.5f)
                {
                    berem_pusku = true;
                    rb.velocity = new Vector2(0f, rb.velocity.y);
                    anim.SetTrigger("goto_panko_zober_pusku");
                    // The clip length is multiplied by zero, so the delay is a fixed 0.55 seconds
                    // before the character counts as armed again and arms and layers are
                    // reapplied.
                    float spoj = anim.GetCurrentAnimatorStateInfo(0).length;
                    LeanTween.delayedCall(spoj * 0f + 0.55f, () => 
                    {
                        nastavenie.stratenec = false;
                        nastavenie.nastav_ruky();
                        nastavenie.nastav_hladiny();
                    });
                }
                else //puska je prilis vysoko alebo nizko, panko ju nechá tak a ostane bez zbrane
                {
                        nastavenie.stratenec = false;
                        nastavenie.typ_zbran = 0;
                        nastavenie.typ_zbran_string = "00";
                        nastavenie.nastav_ruky();
                        nastavenie.nastav_hladiny();

                }
           
            }
        }

    }

    /// <summary>
    /// Ends a pickup: clears the flags and removes the dropped gun, unless the character has been
    /// knocked down again meanwhile.
    /// </summary>
    private void zober_pusku()
    {
        berem_pusku = false;
        nastavenie.stratenec = false;
        if (ragdoll2 == null) { Destroy(puska_ragdoll); }
        dvihanie_pusky = false;

    }

    /// <summary>
    /// Starts carrying the dropped gun: its physics is switched off so nastav_dvihanie_pusky can
    /// place it by hand, and its Y scale is flipped once when facing left so the sprite is not
    /// upside down.
    /// </summary>
    private void zapni_dvihanie_pusky()
    {
        dvihanie_pusky = true;
        puska_ragdoll.GetComponent<Rigidbody2D>().simulated = false;

        if (facing_right == false && puska_ragdoll.transform.localScale.y > 0f)
        {
            Vector3 scale = puska_ragdoll.transform.localScale;
            scale.y = -scale.y;
            puska_ragdoll.transform.localScale = scale;
        }
    }

    /// <summary>
    /// While carrying, pins the gun 0.12 units ahead of and 0.04 above the arm2 IK target and turns
    /// it with the lower arm minus 90 degrees.
    /// </summary>
    private void nastav_dvihanie_pusky()
    {
        if(dvihanie_pusky == true && puska_ragdoll != null)
        {
            if (facing_right)
            {
                puska_ragdoll.transform.position = arm2_ik.transform.position + new Vector3(0.12f, 0.04f);
            }

            if (!facing_right)
            {
                puska_ragdoll.transform.position = arm2_ik.transform.position + new Vector3(-0.12f, 0.04f);
            }
            puska_ragdoll.transform.rotation = Quaternion.Euler(0f, 0f, nastavenie.lowerarm.transform.rotation.eulerAngles.z - 90f);
        }
    }


    /// <summary>
    /// Unarmed, non-static characters within 4 units of the screen are pushed forward along their
    /// facing. The speed cap shrinks with the current animation: at a cap of 5, crawling allows
    /// 0.75, plazenie 0.25 and stumbling 0.
    /// </summary>
    private void nastav_polohu_clovek()
    {
        if (nastavenie.typ_zbran > 0) { return; }
        if (padanie) { return; }
        if (nastavenie.statik == true) { return; }
        if (_moje.on_screen(transform, 4f) == false) { return; }
        smer = 1f;
        if (facing_right == false) { smer = -1f; }


        // koef_rych is only lowered when the character is under the full cap; at or above it, the
        // full cap is used.
        float koef_rych = 1f; //napr. lezani je pomalsi
        if (rychlost < max_rychlost)
        {
            if (anim_isplaying("panko_plazenie") || anim_isplaying("panko_plazenie_loop")) { koef_rych = 0.05f; }
            if (anim_isplaying("panko_crawling") || anim_isplaying("panko_crawling_loop")) { koef_rych = 0.15f; }
            if (anim_isplaying("panko_stumble_back")) { koef_rych = 0f; }

            if (anim_isplaying("panko_rise_chrbat") == false && anim_isplaying("panko_rise_brucho") == false)
            {
                if (nastavenie.samovrah == false || (nastavenie.samovrah == true && vzd_rex > 3)) //musi mat minimalnu vzd od rexa, inac za nim moc cumica a dokola
                {
                    rb.AddForce(Vector2.right * smer * 20f);
                }
            }
        }

        if (rychlost > max_rychlost * koef_rych)
        {
            rb.velocity = rb.velocity.normalized * max_rychlost * koef_rych;
        }
    }


    /// <summary>
    /// rychlost2 is velocity along the facing, so moving forward is positive either way: facing
    /// left (smer −1) with X velocity −3 gives 3. The Animator reads it as Speed.
    /// </summary>
    private void urci_rychlost()
    {
        rychlost = Mathf.Abs(rb.velocity.x);
        rychlost2 = rb.velocity.x * smer;
        rychlost_y = rb.velocity.y;

        anim.SetFloat("Speed", rychlost2);
        anim.SetFloat("Speed_abs", Mathf.Abs(rychlost2));
    }


    /// <summary>
    /// Falling starts when the ground detector reports no contact and the character moves down; a
    /// landing trigger is sent on each step with contact while falling. padanie is cleared only
    /// once the Animator reaches panko_idle, which keeps movement and shooting off until then.
    /// </summary>
    private void nastav_padanie()
    {
        if(dotyk_pad_skript.dotyk == false && rychlost_y < 0f && padanie == false && anim_isplaying("panko_landing") == false)
        {
            padanie = true;
            anim.SetTrigger("goto_panko_falling");
        }

        if(dotyk_pad_skript.dotyk == true)
        {
            if(padanie == true || anim_isplaying("panko_falling") )
            {
                anim.SetTrigger("goto_panko_landing");
            }
        }

        if(anim_isplaying("panko_idle") == true)
        {
            padanie = false;
        }

    }

    /// <summary>
    /// While knocked down, the torso gets extra spin on each step it falls faster than 1 unit per
    /// second.
    /// </summary>
    private void nastav_padanie_ragdoll()
    {
        if(trvanie_odpadnutia > 0f)
        {
            if(torso_ragdoll2.GetComponent<Rigidbody2D>().velocity.y < -1f)
            {
                torso_ragdoll2.GetComponent<Rigidbody2D>().AddTorque(20f);
            }

        }
    }

    /// <summary>
    /// Knocks the character down: returns if it is protected and still alive or already down.
    /// Otherwise the template ragdoll is posed from the live skeleton, cloned as ragdoll2, given
    /// 80% of the character's velocity, and the weapon is thrown away. The animated body is then
    /// hidden and its physics stopped.
    /// </summary>
    public void odpadni()
    {
        nastavenie = GetComponent<nastav_panka_skript>();
        if(nastavenie.neodpadnutelny == true && zivot > 0f) { return; }
        if (trvanie_odpadnutia > 0f) { return; }
        // Bones may have been hidden off-screen; they are enabled so nastav_ragdoll copies a live
        // pose.
        bones.gameObject.SetActive(true);
        iks.gameObject.SetActive(true);
        dvihanie_pusky = false;
        if(puska_ragdoll != null)
        {
            puska_ragdoll.GetComponent<Rigidbody2D>().simulated = true;

        }

        trvanie_odpadnutia = trvanie_odpadnutia_default;

        nastav_ragdoll();
        ragdoll2 = Instantiate(ragdoll, ragdoll.transform.position, ragdoll.transform.rotation);
        hip_ragdoll2 = ragdoll2.transform.Find("hip_ragdoll").gameObject;
        torso_ragdoll2 = ragdoll2.transform.Find("torso_ragdoll").gameObject;
        ragdoll2.SetActive(true);
        ragdoll2.name = "ragdoll2";
        odhod_zbran();

        Rigidbody2D[] rigidbodies = ragdoll2.GetComponentsInChildren<Rigidbody2D>();
        // The loop variable shadows the rb field, so this.rb is used for the character's own
        // velocity.
        foreach(Rigidbody2D rb in rigidbodies)
        {
            rb.velocity = this.rb.velocity * 0.8f;
        }

        rb.simulated = false;
        bones.gameObject.SetActive(false);


        if (facing_right)
        {
            ragdoll2.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
        }
        else
        {
            // Mirroring by a 180-degree Y turn reverses joint angles, so each hinge range is
            // swapped and negated: −30..60 becomes −60..30.
            ragdoll2.transform.rotation = Quaternion.Euler(0f, 180f, 0f);

            //pri otocenom ragdolle treba limity klbov zrkadlovo prehodit
            HingeJoint2D[] joints = ragdoll2.GetComponentsInChildren<HingeJoint2D>();
            foreach(HingeJoint2D joint in joints)
            {
                JointAngleLimits2D limity = joint.limits;
                limity.max = joint.limits.min * -1;
                limity.min = joint.limits.max * -1;
                joint.limits = limity;
            }

        }

        float smer = Mathf.Sign(rex.transform.position.x - transform.position.x);
        // Unless neodhod_pri_odpadnuti is set or the rex weapon is "firegun", the torso is flung
        // away from the rex and downward; the spin away from the rex is always applied.
        if (nastavenie.neodhod_pri_odpadnuti == false && dc.zbran_rex != "firegun")
        {
            torso_ragdoll2.GetComponent<Rigidbody2D>().AddForce(new Vector2(-3000f * smer, -2500f));
        }

        torso_ragdoll2.GetComponent<Rigidbody2D>().AddTorque(-300f * smer);

    }


    /// <summary>
    /// Only an armed character still holding its gun drops it: a physics copy of puska is thrown
    /// with a random sideways force of −400 to 399 and moved under "bordel". A live character's
    /// copy becomes biteable after a second; a dead character's copy fades over 1.5 seconds after 2
    /// seconds and is destroyed.
    /// </summary>
    public void odhod_zbran()
    {
        if (nastavenie.typ_zbran > 0 && nastavenie.stratenec == false)
        {
            puska_ragdoll = Instantiate(puska, puska.transform.position, puska.transform.rotation);
            puska_ragdoll.GetComponent<Rigidbody2D>().simulated = true;
            puska_ragdoll.GetComponent<Rigidbody2D>().AddForce(Vector2.right * Random.Range(-400, 400));

            if (facing_right == false)
            {
                // Works out to a Z angle of −z with a 180-degree Y turn, matching the mirrored
                // pose.
                puska_ragdoll.transform.rotation = Quaternion.Euler(0f, 180f, 180f - puska_ragdoll.transform.rotation.eulerAngles.z - 180f);
            }

            if (puska_ragdoll.transform.Find("ustie/muzzle") != null)
            {
                puska_ragdoll.transform.Find("ustie/muzzle").GetComponent<SpriteRenderer>().enabled = false;
                // The muzzle flash sprite is hidden on both the copy and the held weapon.
                puska.transform.Find("ustie/muzzle").GetComponent<SpriteRenderer>().enabled = false;
            }
            puska_ragdoll.name = "puska_odhodena" + nastavenie.typ_zbran_string;
            puska_ragdoll.transform.parent = GameObject.Find("bordel").transform;

            if (zivot > 0f)
            {
                LeanTween.delayedCall(1f, () =>
                {
                    // Unity's overloaded null check skips the update if this component was
                    // destroyed during the delay.
                    if (this != null)
                    {
                        puska_ragdoll.GetComponent<predmet_vlastnosti>().moznost_zakusnut = true;
                    }
                });
            }
            else //ak je panko mrtvy, odhodena zbran po chvili zmizne
            {
                LeanTween.alpha(puska_ragdoll, 0f, 1.5f).setDelay(2f).setOnComplete(() =>
                {
                    Destroy(puska_ragdoll);
                });
            }

        }
    }

    /// <summary>
    /// Counts down the rest time only while the ragdoll hip moves slower than 0.5 units per second;
    /// any faster motion restarts it at 2.5, so the ragdoll must lie still for 2.5 seconds in a
    /// row.
    /// </summary>
    private void pocitaj_trvanie_odpadnutia()
    {
        if (trvanie_odpadnutia > 0f)
        {
            if(hip_ragdoll2.GetComponent<Rigidbody2D>().velocity.magnitude < 0.5f)
            {
                trvanie_odpadnutia -= Time.deltaTime;

                if (trvanie_odpadnutia <= 0f && this != null)
                {
                    preber_sa();
                }
            }
            else
            {
                trvanie_odpadnutia = trvanie_odpadnutia_default;
            }

        }
    }

    /// <summary>
    /// Gets the character up from the ragdoll unless zivot is zero or below; an armed character
    /// becomes a stratenec that must go back to its dropped gun.
    /// </summary>
    private void preber_sa()
    {
        if(zivot <= 0f) { return; }
        anim.enabled = true;

        if(nastavenie.statik == true)
        {
            nastavenie.statik = false;
            

        }

        if(nastavenie.typ_zbran > 0)
        {
            nastavenie.stratenec = true;
        }

        // The animated body is placed 0.78 units above the ragdoll hip so its feet end up near the
        // ground.
        transform.position = hip_ragdoll2.transform.position + (Vector3.up * 0.78f);
        rb.simulated = true;
        rb.velocity = new Vector2(0f, rb.velocity.y);

        bones.gameObject.SetActive(true);
        // Destroy takes effect at the end of the frame, so torso_ragdoll2 can still be read below
        // to choose the rise animation.
        Destroy(ragdoll2);
        ragdoll2 = null;

        // Euler Z is wrapped into −180..180; 250 becomes −110, whose magnitude is 90 or more, so
        // panko_rise_chrbat plays, while 30 plays panko_rise_brucho.
        float rot = torso_ragdoll2.transform.rotation.eulerAngles.z % 360;
        if (rot > 180) { rot -= 360; }
        if (rot < -180) { rot += 360; }

        if (Mathf.Abs(rot) < 90f)
        {
            anim.Play("panko_rise_brucho");
        }
        else
        {
            anim.Play("panko_rise_chrbat");
        }

        GameObject sipka_lifebar = lifebar.transform.Find("sipka_lifebar").gameObject;
        sipka_lifebar.SetActive(false);

        nastavenie.nastav_ruky();
        nastavenie.nastav_hladiny();

    }

    /// <summary>
    /// Copies the current pose of each skeleton piece into the matching template ragdoll part;
    /// armed characters use the w_ arm bones, unarmed ones the plain arm bones.
    /// </summary>
    public void nastav_ragdoll()
    {
        nastavenie = GetComponent<nastav_panka_skript>();

        CopyTransform(ragdoll.transform.Find("hip_ragdoll"), nastavenie.hip.transform.parent.parent);
        CopyTransform(ragdoll.transform.Find("torso_ragdoll"), nastavenie.torso.transform.parent.parent);
        CopyTransform(ragdoll.transform.Find("head_ragdoll"), nastavenie.head.transform.parent.parent);

        CopyTransform(ragdoll.transform.Find("leg_ragdoll"), nastavenie.leg.transform.parent.parent);
        CopyTransform(ragdoll.transform.Find("lowerleg_ragdoll"), nastavenie.lowerleg.transform.parent.parent);
        CopyTransform(ragdoll.transform.Find("foot_ragdoll"), nastavenie.foot.transform.parent.parent);
        CopyTransform(ragdoll.transform.Find("leg2_ragdoll"), nastavenie.leg2.transform.parent.parent);
        CopyTransform(ragdoll.transform.Find("lowerleg2_ragdoll"), nastavenie.lowerleg2.transform.parent.parent);
        CopyTransform(ragdoll.transform.Find("foot2_ragdoll"), nastavenie.foot2.transform.parent.parent);

        if (nastavenie.typ_zbran == 0)
        {
            CopyTransform(ragdoll.transform.Find("arm_ragdoll"), nastavenie.arm.transform.parent.parent);
            CopyTransform(ragdoll.transform.Find("lowerarm_ragdoll"), nastavenie.lowerarm.transform.parent.parent);
            CopyTransform(ragdoll.transform.Find("hand_ragdoll"), nastavenie.hand.transform.parent.parent);
            CopyTransform(ragdoll.transform.Find("arm2_ragdoll"), nastavenie.arm2.transform.parent.parent);
            CopyTransform(ragdoll.transform.Find("lowerarm2_ragdoll"), nastavenie.lowerarm2.transform.parent.parent);
            CopyTransform(ragdoll.transform.Find("hand2_ragdoll"), nastavenie.hand2.transform.parent.parent);
        }
        else
        {
            CopyTransform(ragdoll.transform.Find("arm_ragdoll"), nastavenie.w_arm.transform.parent.parent);
            CopyTransform(ragdoll.transform.Find("lowerarm_ragdoll"), nastavenie.w_lowerarm.transform.parent.parent);
            CopyTransform(ragdoll.transform.Find("hand_ragdoll"), nastavenie.w_hand.transform.parent.parent);
            CopyTransform(ragdoll.transform.Find("arm2_ragdoll"), nastavenie.w_arm2.transform.parent.parent);
            CopyTransform(ragdoll.transform.Find("lowerarm2_ragdoll"), nastavenie.w_lowerarm2.transform.parent.parent);
            CopyTransform(ragdoll.transform.Find("hand2_ragdoll"), nastavenie.w_hand2.transform.parent.parent);
        }

    }

    /// <summary>
    /// Note the argument order: the first parameter receives the pose of the second.
    /// </summary>
    private void CopyTransform(Transform to, Transform from)
    {
        to.transform.position = from.transform.position;
        to.transform.rotation = from.transform.rotation;
        to.transform.localScale = from.transform.localScale;
    }

    /// <summary>
    /// Reacts to changes in zivot since the last step. Any hit on a living character wakes it and
    /// flashes the lifebar. The first drop to zero or below before the level ends adds 100 score
    /// and later shows the arrow. Crossing 66, 33 or 0 knocks the character down; a drop from 70 to
    /// 20 crosses two thresholds but still makes one odpadni call.
    /// </summary>
    private void kontroluj_zivot()
    {
        if (zivot != zivot_zaloha)
        {
            if(zivot > 0f)
            {
                aktivny = true;
                anim.enabled = true;
                LeanTween.alpha(lifebar, 1f, 0f);
                LeanTween.alpha(lifebar, 0f, 0.3f).setDelay(0.2f);
            }

 
            if(zivot <= 0f && zivot_zaloha > 0f && _game.well_done_vybehlo == false && _game.failed_vybehlo == false)//umrel = +score
            {
                sipka_ukazana = true;
                lifebar.GetComponent<SpriteRenderer>().enabled = false;
                Camera.main.GetComponent<_game>().pridaj_score(100, lifebar.transform.position + (Vector3.up * 0f), true);

                LeanTween.alpha(lifebar, 1f, 0f);
                LeanTween.alpha(lifebar, 0f, 0.3f).setDelay(0.2f).setOnComplete(() => 
                { 
                    GameObject sipka_lifebar = lifebar.transform.Find("sipka_lifebar").gameObject;
                    GameObject sipka02 = sipka_lifebar.transform.Find("sipka02").gameObject;
                    sipka_lifebar.SetActive(true);
                    LeanTween.alpha(sipka02, 1f, 2f);
                });
            }

           
        }

        if((zivot < 66f && zivot_zaloha > 66f) || (zivot < 33f && zivot_zaloha > 33f) || (zivot <= 0f && zivot_zaloha > 0f)) //kontroluj, ci zivot neklesol pod 66 / 33 / 0
        {
            // A lying character only screams again when the hit brings zivot to zero or below;
            // protected ones scream only on that final hit.
            if(ragdoll2 == null || zivot <= 0f)//nerev, ak uz pank lezi odpadnuty, okrem smrti
            {
                if (nastavenie.neodpadnutelny == false || (nastavenie.neodpadnutelny == true && zivot <= 0f))
                {
                    zahraj_rev();
                }
            }
            odpadni();
        }

        zivot_zaloha = zivot;
    }

    /// <summary>
    /// When the level is won or failed, the arrow is hidden once and nothing else happens;
    /// otherwise it is shown once when a pstros animation plays. sipka_ukazana is also set at
    /// death, so the arrow is not shown a second time.
    /// </summary>
    public void cekuj_ukazanie_sipky()
    {
        if (_game.well_done_vybehlo || _game.failed_vybehlo)
        {
            if (sipka_zamaskovana_na_konci == false)
            {
                sipka_zamaskovana_na_konci = true;

                GameObject sipka_lifebar = lifebar.transform.Find("sipka_lifebar").gameObject;
                GameObject sipka02 = sipka_lifebar.transform.Find("sipka02").gameObject;
                sipka_lifebar.SetActive(false);
                LeanTween.alpha(sipka02, 0f, 2f);
            }
            return;
        }

        if (sipka_ukazana == false)
        {
            if (anim_isplaying("panko_pstros") || anim_isplaying("panko_pstros2"))
            {
                sipka_ukazana = true;
                GameObject sipka_lifebar = lifebar.transform.Find("sipka_lifebar").gameObject;
                GameObject sipka02 = sipka_lifebar.transform.Find("sipka02").gameObject;
                sipka_lifebar.SetActive(true);
                LeanTween.alpha(sipka02, 1f, 2f);
            }
        }
    }


    /// <summary>
    /// Checks only the current state of base layer 0, so during a transition the state being left
    /// still counts as playing.
    /// </summary>
    private bool anim_isplaying(string str)
    {
        bool playing = false;
        if (anim.GetCurrentAnimatorStateInfo(0).IsName(str))
        {
            playing = true;
        }
        return playing;
    }

    /// <summary>
    /// Starts the state named by the part of prva_animacia's string form before the first " (", at
    /// a random start value between 0 and the current state's length; with no such marker nothing
    /// is played.
    /// </summary>
    private void nastav_prvu_animaciu()
    {
        if(nastavenie.prva_animacia == null) { return; }


        Animator animator = GetComponent<Animator>();
        animator.enabled = true;


        int index = (nastavenie.prva_animacia + "").IndexOf(" (");
        if(index > 0)
        {
            string nazov_animacie = (nastavenie.prva_animacia + "").Substring(0, index);
            animator.Play(nazov_animacie, 0, Random.Range(0f, animator.GetCurrentAnimatorStateInfo(0).length));
        }


    }

    /// <summary>
    /// An unarmed character below border_top that passes the left or right border fails the level
    /// with "food escaped"; the bool passed to ukaz_textbox tells which side it left by. Nothing
    /// happens once the level has ended.
    /// </summary>
    public void kontroluj_mimo_border()
    {
        if(nastavenie.typ_zbran != 0) { return; }
        if(_game.failed_vybehlo == true || _game.well_done_vybehlo == true) { return; }

        if(transform.position.y > border_top.position.y) { return;  }

        if(transform.position.x < border_left.position.x)
        {
            _game.failed_prid("food escaped");
            _game.ukaz_textbox("gone", false);

        }

        if(transform.position.x > border_right.position.x)
        {
            _game.failed_prid("food escaped");
            _game.ukaz_textbox("gone", true);
        }
    }

    /// <summary>
    /// Tilts kosti by 40 degrees, signed by which side the rex is on, and eases it back to 0 over
    /// 0.3 seconds.
    /// </summary>
    public void panko_bolest(GameObject kosti)
    {
        float smer = Mathf.Sign(rex.transform.position.x - kosti.transform.position.x);
        LeanTween.value(kosti, smer * 40f, 0f, 0.3f).setOnUpdate((float val) => 
        {
            kosti.transform.rotation = Quaternion.Euler(0f, 0f, val);
        });
    }

    /// <summary>
    /// Plays one of the rev clips, chosen by a random number; the set depends on nastavenie.zena.
    /// </summary>
    public void zahraj_rev()
    {
        if(nastavenie.zena == false)
        {
            int rev = _moje.random_range(1, 5);
            if (rev == 1) { ps.zahraj_shot("rev_muz01"); }
            if (rev == 2) { ps.zahraj_shot("rev_muz02"); }
            if (rev == 3) { ps.zahraj_shot("rev_muz03"); }
            if (rev == 4) { ps.zahraj_shot("rev_muz04"); }
            if (rev == 5) { ps.zahraj_shot("rev_muz05"); }
        }

        if (nastavenie.zena == true)
        {
            int rev = _moje.random_range(1, 2);
            if (rev == 1) { ps.zahraj_shot("rev_zena01"); }
            if (rev == 2) { ps.zahraj_shot("rev_zena02"); }
        }
    }
}
