/*
 * Controls a playable dinosaur: it turns joystick and mouth-button input into Rigidbody2D walking,
 * jumping, crouching and falling through platforms, aims the head IK at a look target, and runs
 * biting, holding, spitting and swallowing through the head's Animator and the dotyk_huba trigger.
 * Update reads ground contacts and input, then runs the mouth checks, health bar and ammo bars.
 * FixedUpdate applies facing, movement, jump and slope rotation. LateUpdate positions the look
 * target and head. Weapons live as "name count" strings in weapon_bary_string. nastav_weapon_bary
 * parses them and makes the last entry the active weapon, and nastav_zbran_rex then shows that
 * weapon's model, so the two are always called in that order.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Rendering;
#pragma warning disable CS0219
using Anima2D;

/// <summary>
/// Needs a fixed child hierarchy (trex_anim, hips, head parts, detektor_pad, detektor_walker,
/// gramec) and scene objects found by name; a missing path leads to a null reference when Start
/// uses it. zbran_rex holds the active weapon as one of "none", "minigun", "firegun", "lasergun" or
/// "rocketgun", and nastav_weapon_bary overwrites the inspector value whenever the last slot of
/// weapon_bary holds a recognized bar.
/// </summary>
public class dino_controller : MonoBehaviour
{
    //Nastavenie v inspektore!!!
    public string zbran_rex = "none";

    

    private string[] pole_zbran_rex = { "none", "minigun", "firegun", "lasergun", "rocketgun" };
    /// <summary>
    /// True for 0.7 s after nastav_zbran_rex switches to firegun, lasergun or rocketgun, but not on
    /// the first call from Start.
    /// </summary>
    [HideInInspector]
    public bool faza_nabijania = false;
    private int cislo_zbran_rex = 0;

    /// <summary>
    /// Rocket count parsed from the "rocketgun N" entry and also handed to rocketbar's
    /// pocetbar_skript.
    /// </summary>
    [HideInInspector]
    public int pocet_rakiet = 0;
    /// <summary>
    /// Remaining laser shots; once the laser is active and this reaches 0 or less,
    /// nastav_hodnoty_weaponbary drops the weapon.
    /// </summary>
    [HideInInspector]
    public int pocet_striel_lasergun = 0;
    /// <summary>
    /// Remaining minigun shots; the same drop rule applies at 0 or less.
    /// </summary>
    [HideInInspector]
    public int pocet_striel_minigun = 0;
    /// <summary>
    /// Remaining firegun shots; mouth smoke starts while it equals exactly 20 and stops when it
    /// reaches 0.
    /// </summary>
    [HideInInspector]
    public int pocet_striel_firegun = 0;

    /// <summary>
    /// Shot count at the last parse, used as the denominator of the bar percentage. Every run of
    /// nastav_weapon_bary resets it to the current count, so after an ammo refill the bar starts
    /// again from 100.
    /// </summary>
    [HideInInspector]
    public int pocet_striel_lasergun_original = 0;
    [HideInInspector]
    public int pocet_striel_minigun_original = 0;
    [HideInInspector]
    public int pocet_striel_firegun_original = 0;

    /// <summary>
    /// Look target after the level ends or the dino dies; when null, kukanie turns the dino left
    /// instead.
    /// </summary>
    [HideInInspector]
    public GameObject predmet_na_kukanie_po_well_done;

    /// <summary>
    /// Rebuilt by nastav_weapon_bary with one slot per entry of weapon_bary_string in the same
    /// index order; slots for entries that name no known weapon stay null.
    /// </summary>
    public List<GameObject> weapon_bary = new List<GameObject>();
    /// <summary>
    /// Each entry is a weapon name plus a count. Lookup takes the first entry containing the name,
    /// and the count is whatever remains after the name is removed, e.g. "minigun 100" leaves "
    /// 100", which int.Parse reads as 100. The last entry decides the active weapon.
    /// </summary>
    [Tooltip("zbran a mnozstvo- napr. :     minigun 100,  firegun 120,    lasergun 80,   rocketgun 3")]
    public List<string> weapon_bary_string = new List<string>();

    /// <summary>
    /// Health captured in Start; the life bar shows zivot as a percentage of it.
    /// </summary>
    private float zivot_original = 0;
    [Space]
    public float zivot = 100; 

    GameObject lifebar_rex;
    GameObject firebar;
    GameObject ammobar;
    GameObject laserbar;
    GameObject rocketbar;

    GameObject minigun;
    GameObject lasergun;
    GameObject rocketgun;



    /// <summary>
    /// Sound player on the gramec child; every effect in this class is played through it by clip
    /// name.
    /// </summary>
    PlaySound ps;
    /// <summary>
    /// Flipped by nastav_orientaciu and kukanie together with the sign of localScale.x.
    /// </summary>
    [HideInInspector]
    public bool facing_right = true;
    /// <summary>
    /// Set to 1 or -1 from facing_right only when a car body is bitten, to aim the 750-unit push.
    /// </summary>
    [HideInInspector]
    public float facing_right_f = 1;
    /// <summary>
    /// Scene object the head looks at; kukanie moves it every LateUpdate and zomri lifts it to
    /// local (0, 3, 0).
    /// </summary>
    Transform kukatko;
    /// <summary>
    /// Origin for head aiming; the direction and angle are measured from here to kukatko.
    /// </summary>
    Transform bod_o;
    /// <summary>
    /// Distance from bod_o at which head_ik is placed along the aim direction.
    /// </summary>
    [HideInInspector]
    public float vzdialko = 3.5f;

    Transform head_ik;
    Transform jaw;
    Transform jaw2;
    /// <summary>
    /// Angle offset in degrees. kukanie resets it to 20 before rotating the aim vector, so the
    /// lerped value written at the end only serves readers until the next LateUpdate.
    /// </summary>
    [HideInInspector]
    public float pridavok = 0;
    /// <summary>
    /// Head aim angle in degrees from bod_o to kukatko, clamped to -60..100 when facing right and
    /// 80..240 when facing left.
    /// </summary>
    [HideInInspector]
    public float beta = 0;
    Transform controls;
    Transform iks;
    Transform control_hips;
    Transform trex_anim;
    Transform hips;

    /// <summary>
    /// 1 when facing right, -1 when facing left; multiplies forces, offsets and aim rotation.
    /// </summary>
    public int smer = 1;

    /// <summary>
    /// True while the mouth button is held during play; the bite checks act only on frames where it
    /// is false, i.e. after release.
    /// </summary>
    bool otvorenie_huby = false;
    /// <summary>
    /// Horizontal input reduced to -1, 0 or 1 by nastav_input.
    /// </summary>
    float move_x;
    float move_y;
    Rigidbody2D rb;
    Animator anim;
    Animator anim_huba;
    /// <summary>
    /// Absolute horizontal speed times pohyb_dopredu, so it is negative while moving against the
    /// facing direction; fed to the Animator's "Speed".
    /// </summary>
    float speed;
    /// <summary>
    /// speed from the previous nastav_polohu step, compared with speed to detect slowing down.
    /// </summary>
    float speed_zaloha;
    /// <summary>
    /// Seconds without horizontal input; resets to 0 as soon as move_x is nonzero.
    /// </summary>
    float trvanie_move_x = 0;
    /// <summary>
    /// Ground speed cap before slope scaling and the 1.2 tolerance; airborne the cap is 60% of it.
    /// </summary>
    float max_rychlost = 10;
    /// <summary>
    /// 1 when input points the way the dino faces, -1 when it points backward; the value lingers
    /// while there is no input.
    /// </summary>
    float pohyb_dopredu = 1;
    /// <summary>
    /// Crouch flag; it blocks both the ground and air movement code.
    /// </summary>
    bool dino_cupi = false;
    /// <summary>
    /// Ground contact read each Update from dotyk_skript on this object and mirrored to the
    /// Animator bool "dotyk_poda".
    /// </summary>
    bool dotyk_poda = true;
    bool dotyk_poda_zaloha = true;
    /// <summary>
    /// Contact of the detektor_walker child; when true, nastav_polohu applies slope speed rules.
    /// </summary>
    bool dotyk_walker;
    /// <summary>
    /// A jump needs up released while on the ground before the next one can start.
    /// </summary>
    bool ready_to_jump = true;

    /// <summary>
    /// Contact of the detektor_pad child; a change from true to false starts a fall, and true while
    /// falling allows landing.
    /// </summary>
    bool dotyk_detektor = true;
    bool dotyk_detektor_zaloha = true;
    /// <summary>
    /// Slope angle in degrees read from dotyk_walker; nastav_uhol_schody rotates the whole body to
    /// it.
    /// </summary>
    [HideInInspector]
    public float uhol_walker = 0;
    [HideInInspector]
    public float uhol_walker_zaloha = 0;
    /// <summary>
    /// Airborne flag set by jumps, falls and platform drops; cleared on landing or when dino_idle
    /// plays.
    /// </summary>
    [HideInInspector]
    public bool je_v_skoku = false;
    [HideInInspector]
    public bool je_v_landingu = false;

    /// <summary>
    /// Set by otvaranie_huby while the button is held and the mouth is in huba_otvorena or
    /// huba_zatvorena; each successful bite sets it back to false so one press bites once.
    /// </summary>
    bool ready_to_eat = false;
    GameObject detektor_pad;
    GameObject detektor_walker;
    dotyk_huba do_huba;
    /// <summary>
    /// In-mouth figure used for eaten people; its parent is the head, which holds the iskra,
    /// iskra_silna and smoke_v_hube particles.
    /// </summary>
    Transform zradlo;
    /// <summary>
    /// Absolute scale captured in Start; turning sets localScale to (±1, 1, 1) times this.
    /// </summary>
    float scale_rex;
    [HideInInspector]
    public Transform trex_ragdoll;

    [HideInInspector]
    public GameObject oko;

    /// <summary>
    /// Seconds of unpaused Update time; bites are ignored during the first second of a level.
    /// </summary>
    float cas_level = 0;
    GameObject huba;
    /// <summary>
    /// Person currently held in the mouth; prehltni_panka destroys it together with its ragdoll.
    /// </summary>
    [HideInInspector]
    public GameObject panko_v_papuli;
    /// <summary>
    /// Time spent crouching on a drop-through platform; passing 0.3 s drops the dino through.
    /// </summary>
    float trvanie_cupenia = 0;
    GameObject jaw1_ik;
    _game _game;
    IkCCD2D head_ikcc;
    /// <summary>
    /// Makes the tied-up setup in nastav_dino_sputany run once.
    /// </summary>
    bool dino_sputany_nastaveny = false;
    /// <summary>
    /// Belt objects of the three hip-mounted weapons; nastav_zbran_rex shows them only while one of
    /// those weapons is active.
    /// </summary>
    List<GameObject> opasky = new List<GameObject>();
    _ovladanie _ovladanie;
	/// <summary>
	/// Collects every direct child whose name contains "opasok" under the minigun, lasergun and
	/// rocketgun models, before Start and nastav_zbran_rex use the list.
	/// </summary>
	void Awake()
	{
        //opasok pre typy zbrani
        foreach (Transform child in transform.Find("trex_anim/hips/minigun"))
            if (child.name.IndexOf("opasok") > -1) opasky.Add(child.gameObject);

        foreach (Transform child in transform.Find("trex_anim/hips/lasergun"))
            if (child.name.IndexOf("opasok") > -1) opasky.Add(child.gameObject);

        foreach (Transform child in transform.Find("trex_anim/hips/rocketgun"))
            if (child.name.IndexOf("opasok") > -1) opasky.Add(child.gameObject);
    }
	/// <summary>
	/// Resolves all references by path and name, sizes the bite trigger, then parses the weapon
	/// list and shows the weapon, so Update can run from its first frame.
	/// </summary>
	void Start()
    {
        // The main camera carries the _game component holding level flags, score and end states.
        _game = Camera.main.GetComponent<_game>();
        ps = transform.Find("gramec").GetComponent<PlaySound>();

        trex_anim = transform.Find("trex_anim");
        hips = trex_anim.Find("hips");
        minigun = hips.Find("minigun").gameObject;
        lasergun= hips.Find("lasergun").gameObject;
        rocketgun = hips.Find("rocketgun").gameObject;

        // Found by scene-wide name, so the scene must contain exactly one object called kukatko
        // for aiming to work.
        kukatko = GameObject.Find("kukatko").transform;
        bod_o = trex_anim.Find("bod_o");

        
        head_ik = trex_anim.Find("head_ik");

        jaw = trex_anim.Find("hips/spine/neck/head/jaw");
        jaw2 = trex_anim.Find("hips/spine/neck/head/jaw/jaw2");

        head_ik.gameObject.SetActive(true);

        controls = trex_anim.Find("controls");
        control_hips = controls.Find("control_hips");
        iks = trex_anim.Find("iks");

            

        controls.gameObject.SetActive(true);
        iks.gameObject.SetActive(true);


        rb = GetComponent<Rigidbody2D>();

        anim = trex_anim.GetComponent<Animator>();

        detektor_pad = transform.Find("detektor_pad").gameObject;
        detektor_walker = transform.Find("detektor_walker").gameObject;
        anim_huba = trex_anim.Find("hips/spine/neck/head").GetComponent<Animator>();
        huba = trex_anim.Find("hips/spine/neck/head/huba").gameObject;

        // The mouth trigger radius sets bite reach: 1.6 on levels with poschodova_levelka set, 2
        // otherwise.
        if (_game.poschodova_levelka) {
            huba.GetComponent<CircleCollider2D>().radius = 1.6f;
            print("zmensujem dosah huby lebo je poschodova levelka");
        }
        else {
            huba.GetComponent<CircleCollider2D>().radius = 2f;
        }

        do_huba = trex_anim.Find("hips/spine/neck/head/huba").GetComponent<dotyk_huba>();
        zradlo = transform.Find("trex_anim/hips/spine/neck/head/panko_zradlo");
        zradlo.GetComponent<Animator>().enabled = true;

        // Read before any turning, while the scale still has its scene value.
        scale_rex = transform.localScale.x;

        trex_ragdoll = transform.Find("trex_ragdoll");
        oko = trex_anim.Find("hips/spine/neck/head/hjaw/oko").gameObject;

        jaw1_ik = transform.Find("trex_anim/head_ik/jaw1_ik").gameObject;

        // Must be captured before any damage, because the life bar divides by it.
        zivot_original = zivot;
        lifebar_rex = GameObject.Find("Canvas/scalovacka/lifebar_rex");
        firebar = GameObject.Find("Canvas/scalovacka/firebar");
        ammobar = GameObject.Find("Canvas/scalovacka/ammobar");
        laserbar = GameObject.Find("Canvas/scalovacka/laserbar");
        rocketbar = GameObject.Find("Canvas/scalovacka/rocketbar");

        // Parse first so zbran_rex is set, then show it; prve_nastavenie_zbrane is still true
        // here, so no reload sound or blink plays at level start.
        nastav_weapon_bary();
        nastav_zbran_rex();

        // Absolute path, so the root object has to be named trex; the rope release also looks for
        // a connected body named trex.
        head_ikcc = GameObject.Find("trex/trex_anim/head_ik").GetComponent <IkCCD2D>();

        // On level001 the dino starts tied up until the rope is bitten.
        if (SceneManager.GetActiveScene().name == "level001"){
            dino_sputany_faza = "sputany";
            }

        // Input source; joystick vectors and mouth button flags are read from it every frame.
        _ovladanie = GameObject.Find("Canvas/ovladanie").GetComponent<_ovladanie>();
    }
    /// <summary>
    /// "none", "sputany" or "slobodny"; only "sputany" changes behavior, forcing the tied animation
    /// and blocking turning.
    /// </summary>
    string dino_sputany_faza = "none";
    /// <summary>
    /// Per-frame logic; the bite checks run before otvaranie_huby, so a bite uses the ready_to_eat
    /// value left by the previous frame.
    /// </summary>
    void Update()
    {
        // While the hand cursor or the options menu is up, the whole frame is skipped, including
        // the level timer.
        if (Camera.main.GetComponent<set_cursor>().ruka || _game.options_menu_prislo) return;

        cas_level += Time.deltaTime;

        // Ground contact is sampled here and used by the FixedUpdate steps until the next Update.
        dotyk_poda = GetComponent<dotyk_skript>().dotyk;
        anim.SetBool("dotyk_poda", dotyk_poda);

        dotyk_walker = detektor_walker.GetComponent<dotyk_walker>().dotyk;
        dotyk_detektor = detektor_pad.GetComponent<dotyk_skript>().dotyk;

            nastav_input();
       
            // Keeps the control_hips handle at world height 1 each frame, whatever the animation
            // did.
            Vector3 pos = control_hips.position;
        pos.y = 1;
        control_hips.position = pos;

        // Order matters: tied state first, then person, item and bite checks, then mouth opening,
        // then the health and ammo bars.
        nastav_dino_sputany();
        cekuj_zranie_panka();
        cekuj_zranie_predmetu();
        cekuj_kusnutie_predmetu();
        otvaranie_huby();
        nastav_lifebar();
        nastav_hodnoty_weaponbary();

    }

    /// <summary>
    /// Runs after the Animator has updated the rig, so the head IK target set in kukanie is not
    /// overwritten this frame.
    /// </summary>
    private void LateUpdate()
    {
        kukanie();
    }

    /// <summary>
    /// Physics steps; facing is decided first so smer is current for the movement forces.
    /// </summary>
    private void FixedUpdate()
    {
        nastav_orientaciu();
        nastav_polohu();
        nastav_polohu_pri_pade();

        nastav_cupenie();
        nastav_skok();
        nastav_uhol_schody();
    }
    
    /// <summary>
    /// Id of the pending delayed call that ends trpenie, so rex_bolest can cancel it and restart
    /// the 0.2 s timer.
    /// </summary>
    int idecko = 0;
    /// <summary>
    /// True while paused or while the mouth is in any state other than huba_zatvorena or
    /// huba_otvorena, e.g. while holding or swallowing.
    /// </summary>
    public bool strielanie_zakazane() {
        bool zakaz = false;
        if (Camera.main.GetComponent<set_cursor>().ruka || _game.options_menu_prislo) zakaz = true;
        if (!anim_huba_isplaying("huba_zatvorena") && !anim_huba_isplaying("huba_otvorena")) zakaz = true;

            return zakaz;
    }
    /// <summary>
    /// True when dotyk_huba reports a person, an edible item or a biteable item in reach.
    /// </summary>
    public bool nieco_pri_hube() {
        bool nieco = false;
        if (huba.GetComponent<dotyk_huba>().panko_na_zozratie != null || huba.GetComponent<dotyk_huba>().predmet_na_zozratie != null || huba.GetComponent<dotyk_huba>().predmet_na_kusnutie != null) nieco = true;
            return nieco;
    }

    /// <summary>
    /// Runs every Update for the active weapon. The bar value is 100 × remaining / original, e.g.
    /// 30 of 120 shots gives 25. At 0 shots it plays a stop sound, and 0.3 s later it removes the
    /// weapon's entry, rebuilds the bars, selects the new last entry and slides the spent bar up to
    /// y 100.
    /// </summary>
    void nastav_hodnoty_weaponbary() {
        float casik = 0.3f;
        if (zbran_rex == "lasergun") {
            laserbar.GetComponent<bar3_skript>().hodnota = 100f * pocet_striel_lasergun / pocet_striel_lasergun_original;
            if (pocet_striel_lasergun <= 0) {

                ps.zahraj_shot("minigun_stop2");

                // Cleared at once so later frames skip this branch and the delayed removal is
                // scheduled only once.
                zbran_rex = "none";
                LeanTween.delayedCall(casik, () => {
                    odpadni_zbran("lasergun");
                    vymaz_polozku_podla_substring("lasergun");
                    nastav_weapon_bary();
                    nastav_zbran_rex();
                    LeanTween.moveY(laserbar.GetComponent<RectTransform>(), 100, 1);
                });
            }

        }
        if (zbran_rex == "minigun") {
            ammobar.GetComponent<bar3_skript>().hodnota = 100f * pocet_striel_minigun / pocet_striel_minigun_original;
            if (pocet_striel_minigun <= 0) {

                ps.zahraj_shot("minigun_stop2");


                zbran_rex = "none";
                LeanTween.delayedCall(casik, () => {
                    odpadni_zbran("minigun");
                    vymaz_polozku_podla_substring("minigun");
                    nastav_weapon_bary();
                    nastav_zbran_rex();
                    LeanTween.moveY(ammobar.GetComponent<RectTransform>(), 100, 1);
                });
            }
        }
        if (zbran_rex == "firegun") {
            firebar.GetComponent<bar3_skript>().hodnota = 100f * pocet_striel_firegun / pocet_striel_firegun_original;
            // The smoke Play call repeats on every frame the count stays at exactly 20.
            if (pocet_striel_firegun == 20) {
                zradlo.parent.Find("smoke_v_hube").GetComponent<ParticleSystem>().Play();

            }
            if (pocet_striel_firegun <= 0) {
                zradlo.parent.Find("smoke_v_hube").GetComponent<ParticleSystem>().Stop();

                ps.zahraj_shot("minigun_stop2");


                zbran_rex = "none";
                // Unlike minigun and lasergun, no dropped copy is spawned here; the entry is only
                // removed.
                LeanTween.delayedCall(casik, () => {
                    vymaz_polozku_podla_substring("firegun");
                    nastav_weapon_bary();
                    nastav_zbran_rex();
                    LeanTween.moveY(firebar.GetComponent<RectTransform>(), 100, 1);
                });
            }
        }
    }
    /// <summary>
    /// Expects "minigun", "lasergun" or "rocketgun". Spawns a loose physics copy of the hip-mounted
    /// model with its script (and the minigun's Animator) turned off, its belt hidden, a spin
    /// torque of 1000, sparks and a sound, and fades it out over 2 s after 1.5 s. The mounted model
    /// itself stays; nastav_zbran_rex hides it.
    /// </summary>
    public void odpadni_zbran(string zbran) {
        GameObject zbran_copy = null;

        if (zbran == "minigun") {
            zbran_copy = Instantiate(minigun, minigun.transform.position, minigun.transform.rotation);
            // The copy is created at scene root, where local scale equals world scale, so copying
            // lossyScale keeps its visible size. Assigning the parent afterwards keeps the world
            // transform.
            zbran_copy.transform.localScale = minigun.transform.lossyScale;
            zbran_copy.GetComponent<minigun_skript>().enabled = false;
            zbran_copy.GetComponent<Animator>().enabled = false;
            zbran_copy.GetComponent<Rigidbody2D>().simulated = true;
            zbran_copy.transform.Find("hlaven").GetComponent<Rigidbody2D>().simulated = true;
            zbran_copy.transform.Find("opasok").gameObject.SetActive(false);
            zbran_copy.transform.parent = GameObject.Find("bordel").transform;
        }
        if (zbran == "lasergun") {
            zbran_copy = Instantiate(lasergun, lasergun.transform.position, lasergun.transform.rotation);
            zbran_copy.transform.localScale = lasergun.transform.lossyScale;
            zbran_copy.GetComponent<lasergun_skript>().enabled = false;
            zbran_copy.GetComponent<Rigidbody2D>().simulated = true;
            zbran_copy.transform.Find("hlaven").GetComponent<Rigidbody2D>().simulated = true;
            zbran_copy.transform.Find("opasok").gameObject.SetActive(false);
            zbran_copy.transform.parent = GameObject.Find("bordel").transform;
        }
        if (zbran == "rocketgun") {
            zbran_copy = Instantiate(rocketgun, rocketgun.transform.position, rocketgun.transform.rotation);
            zbran_copy.transform.localScale = rocketgun.transform.lossyScale;
            zbran_copy.GetComponent<rocketgun_skript>().enabled = false;
            zbran_copy.GetComponent<Rigidbody2D>().simulated = true;
            zbran_copy.transform.Find("hlaven").GetComponent<Rigidbody2D>().simulated = true;
            zbran_copy.transform.Find("opasok").gameObject.SetActive(false);
            zbran_copy.transform.parent = GameObject.Find("bordel").transform;
        }
        _moje.zmen_hladinu(zbran_copy, "poda");
        zbran_copy.GetComponent<Rigidbody2D>().AddTorque(1000);
        hips.Find("iskra_odpadni").GetComponent<ParticleSystem>().Play();
        ps.zahraj_shot("metal_break2");
        // The copy is faded but not destroyed here.
        LeanTween.alpha(zbran_copy, 0, 2).setDelay(1.5f);
        
    }
    /// <summary>
    /// Rebuilds bars and counts from weapon_bary_string. For ["minigun 100", "rocketgun 3"] it
    /// gives weapon_bary [ammobar, rocketbar], pocet_striel_minigun 100 and pocet_rakiet 3, makes
    /// rocketgun active, and moves the bars to y 0 and -45 with delays of 0 and 0.25 s.
    /// </summary>
    public void nastav_weapon_bary() {
        
        weapon_bary.Clear();
        // Filled with nulls and sized to the entry count, so each bar can be stored at the index
        // of its entry.
        weapon_bary = new List<GameObject>(new GameObject[weapon_bary_string.Count]);

        //firegun 
        if (weapon_bary_string.FirstOrDefault(s => s.Contains("firegun")) != null) {
            // Only the first entry containing the name counts; a remainder that is not an integer
            // makes int.Parse throw.
            pocet_striel_firegun = int.Parse(weapon_bary_string.FirstOrDefault(s => s.Contains("firegun")).Replace("firegun", string.Empty));
            pocet_striel_firegun_original = pocet_striel_firegun;
            weapon_bary[polozka_podla_substring("firegun")] = firebar;
        }
        //minigun 
        if (weapon_bary_string.FirstOrDefault(s => s.Contains("minigun")) != null) {
            pocet_striel_minigun = int.Parse(weapon_bary_string.FirstOrDefault(s => s.Contains("minigun")).Replace("minigun", string.Empty));
            pocet_striel_minigun_original = pocet_striel_minigun;
            weapon_bary[polozka_podla_substring("minigun")] = ammobar;
        }
        //lasergun 
        if (weapon_bary_string.FirstOrDefault(s => s.Contains("lasergun")) != null) {
            pocet_striel_lasergun = int.Parse(weapon_bary_string.FirstOrDefault(s => s.Contains("lasergun")).Replace("lasergun", string.Empty));
            pocet_striel_lasergun_original = pocet_striel_lasergun;
            weapon_bary[polozka_podla_substring("lasergun")] = laserbar;
        }
        //rocketgun 
        if (weapon_bary_string.FirstOrDefault(s => s.Contains("rocketgun")) != null) {
            pocet_rakiet = int.Parse(weapon_bary_string.FirstOrDefault(s => s.Contains("rocketgun")).Replace("rocketgun", string.Empty));
            // The rocket bar shows a count of items instead of a percentage, so it gets the count
            // and rebuilds its items.
            rocketbar.GetComponent<pocetbar_skript>().pocet = pocet_rakiet;
            rocketbar.GetComponent<pocetbar_skript>().enabled = true;
            rocketbar.GetComponent<pocetbar_skript>().nastav_polozky();
            weapon_bary[polozka_podla_substring("rocketgun")] = rocketbar;
        }


        // The last slot picks the weapon; when it is null, e.g. the last entry names no known
        // weapon, zbran_rex keeps its previous value.
        if (weapon_bary.Count > 0) {
            if (weapon_bary.Last() == firebar) zbran_rex = "firegun";
            if (weapon_bary.Last() == ammobar) zbran_rex = "minigun";
            if (weapon_bary.Last() == laserbar) zbran_rex = "lasergun";
            if (weapon_bary.Last() == rocketbar) zbran_rex = "rocketgun";
        }
        



        //uprac pole
        int poradie_bara = 0;
        // Stacks the non-null bars downward 45 units apart with 0.25 s stagger; null slots take no
        // position.
        foreach (GameObject bar_polozka in weapon_bary) {
            if (bar_polozka != null) {
                LeanTween.moveY(bar_polozka.GetComponent<RectTransform>(), poradie_bara * -45, 0.5f).setDelay(0.25f * poradie_bara);
                poradie_bara++;
            }
        }
    }
    /// <summary>
    /// Slides every present bar up to y 60, staggered 0.35 s apart, and hides the score text.
    /// </summary>
    public void weapon_bary_odid() {

        int poradie_bara = 0;
        foreach (GameObject bar_polozka in weapon_bary) {
            if (bar_polozka != null) {
                LeanTween.moveY(bar_polozka.GetComponent<RectTransform>(), 60, 0.5f).setDelay(0.35f * poradie_bara);
                poradie_bara++;
            }
        }

        GameObject.Find("Canvas").transform.Find("score_txt").gameObject.SetActive(false);
    }

    /// <summary>
    /// Removes only the first entry containing sub; when none matches, FirstOrDefault yields null,
    /// IndexOf gives -1 and nothing is removed.
    /// </summary>
    public void vymaz_polozku_podla_substring(string sub) {
        string stringToCheck = weapon_bary_string.FirstOrDefault(s => s.Contains(sub));
        int idx = weapon_bary_string.IndexOf(stringToCheck);
        if (idx != -1) {
            weapon_bary_string.RemoveAt(idx);
        }
    }
    /// <summary>
    /// Index of the first entry containing sub, or -1 when there is none.
    /// </summary>
    int polozka_podla_substring(string sub) {
        string stringToCheck = weapon_bary_string.FirstOrDefault(s => s.Contains(sub));
        int idx = weapon_bary_string.IndexOf(stringToCheck);        
        return idx;
    }
    /// <summary>
    /// Writes "name count", e.g. "minigun 57", which nastav_weapon_bary can parse again; a weapon
    /// without an entry gives index -1 and the list indexer throws.
    /// </summary>
    public void zapis_pocet_striel(string zbran, int pocet) {
        weapon_bary_string[polozka_podla_substring(zbran)] = zbran + " " + pocet;
    }

    /// <summary>
    /// Tweens the bar over 0.5 s whenever health changed since the last frame, e.g. 100 to 75 of
    /// 100 animates 100 to 75. zivot_zaloha starts at 0, so the first frame animates the bar up
    /// from 0 to full.
    /// </summary>
    void nastav_lifebar() {

        if (zivot != zivot_zaloha) {         
            LeanTween.value(lifebar_rex, ((zivot_zaloha / zivot_original) * 100), (zivot / zivot_original) * 100, 0.5f).setOnUpdate((float val) => { lifebar_rex.GetComponent<bar3_skript>().hodnota = val; });
            
        }

        // Fires only on the step from above 0 to 0 or below, so zomri runs once.
        if (zivot <= 0 && zivot_zaloha > 0) {
            zomri(string.Empty);
        }
        
        zivot_zaloha = zivot;
    }
    /// <summary>
    /// Health seen on the previous Update.
    /// </summary>
    float zivot_zaloha;
    /// <summary>
    /// Hides all three hip models, then shows the one for zbran_rex; firegun has no model and shows
    /// none. Outside the first call a switch plays a reload sound, and every model weapon blinks;
    /// minigun never sets faza_nabijania.
    /// </summary>
    public void nastav_zbran_rex() {

        //reset
        hips.Find("minigun").gameObject.SetActive(false);
        hips.Find("lasergun").gameObject.SetActive(false);
        hips.Find("rocketgun").gameObject.SetActive(false);

        // The first call comes from Start, so weapons present at level start load silently.
        if (zbran_rex == "firegun" && prve_nastavenie_zbrane == false) {
            ps.zahraj_shot("reload");
            faza_nabijania = true;
            LeanTween.delayedCall(0.7f, () => { faza_nabijania = false; });
        }

        if (zbran_rex == "minigun") {
            hips.Find("minigun").gameObject.SetActive(true);
            if (prve_nastavenie_zbrane == false) {
                _moje.blikni(hips.Find("minigun").gameObject, 2);
                ps.zahraj_shot("reload");

            }
        }
        if (zbran_rex == "lasergun") {
            hips.Find("lasergun").gameObject.SetActive(true);
            if (prve_nastavenie_zbrane == false) {
                _moje.blikni(hips.Find("lasergun").gameObject, 2);
                ps.zahraj_shot("reload");
                faza_nabijania = true;
                LeanTween.delayedCall(0.7f, () => { faza_nabijania = false; });
            }
        }
        if (zbran_rex == "rocketgun") {
            hips.Find("rocketgun").gameObject.SetActive(true);
            if (prve_nastavenie_zbrane == false) {
                _moje.blikni(hips.Find("rocketgun").gameObject, 2);
                ps.zahraj_shot("reload");
                faza_nabijania = true;
                LeanTween.delayedCall(0.7f, () => { faza_nabijania = false; });
            }
        }

        // Belts appear only for the three model weapons; firegun and none hide them.
        foreach (GameObject op in opasky) {
            if (zbran_rex == "rocketgun" || zbran_rex == "lasergun" || zbran_rex == "minigun") op.SetActive(true);
            else  op.SetActive(false);
        }

        // Every later call counts as a weapon change.
        prve_nastavenie_zbrane = false;
    }
    
    
    bool prve_nastavenie_zbrane = true;


    /// <summary>
    /// Speed multiplier supplied by dotyk_walker, applied to the slope speed cap.
    /// </summary>
    [HideInInspector]
    float koef_spomalenia_vystup = 1;

    /// <summary>
    /// Ground push per FixedUpdate; air control uses half of it.
    /// </summary>
    private float sila_posuvania = 70;
    /// <summary>
    /// Rotates the body to the slope angle over 0.3 s when it changes. LeanTween.cancel on this
    /// object also stops any other tween on it, such as the upright rotation after the rope
    /// release.
    /// </summary>
    void nastav_uhol_schody() {

        uhol_walker = detektor_walker.GetComponent<dotyk_walker>().uhol_walker;
        koef_spomalenia_vystup = detektor_walker.GetComponent<dotyk_walker>().koef_spomalenia_vystup;
        if(uhol_walker_zaloha != uhol_walker){
            LeanTween.cancel(gameObject);
            LeanTween.rotateZ(gameObject, uhol_walker, 0.3f);
        }
        uhol_walker_zaloha = uhol_walker;
    }

    /// <summary>
    /// Moves the look target up, zeroes health and closes an open mouth. At 0.2 s it plays the
    /// death sound and shows the ragdoll and eye; at 0.4 s it reports failure with the given
    /// reason.
    /// </summary>
    void zomri(string dovod) {
        kukatko.localPosition = new Vector3(0, 3, 0);

            zivot = 0;

        if (anim_huba_isplaying("huba_otvorena")) anim_huba.Play("huba_zatvorena");

        LeanTween.delayedCall(0.4f, () => { Camera.main.GetComponent<_game>().failed_prid(dovod); });

        LeanTween.delayedCall(0.2f, () => {
            ps.zahraj_shot("smrt_rex01");
            trex_ragdoll.gameObject.SetActive(true);
            oko.SetActive(true);

        });

    }

    /// <summary>
    /// While true, rex_bolest skips the blink, so hits within 0.2 s blink once but each one still
    /// plays a sound.
    /// </summary>
    bool trpenie = false;

    /// <summary>
    /// Grabs an item only right after the button is released, while huba_zatvorena is inside its
    /// first play-through (normalizedTime &lt; 1) and the level is over a second old. While an item
    /// is held and not being swallowed, a later release spits it, at most once per 0.3 s.
    /// </summary>
    private void cekuj_zranie_predmetu()
    {
        //ZRANENIE A ZOZRATIE PREDMETU 1
        
        if (ready_to_eat && do_huba.predmet_na_zozratie != null && cas_level > 1) {
            // A rocket that is not moving is dropped as a target and the frame ends without a
            // grab.
            if (do_huba.predmet_na_zozratie != null && do_huba.predmet_na_zozratie.GetComponent<raketa_skript>() != null)
                if (do_huba.predmet_na_zozratie.GetComponent<raketa_skript>().v_pohybe == false)
                {
                    print(".v_pohybe = false");
                    do_huba.predmet_na_zozratie = null;
                     return;
                }
            if (!otvorenie_huby && anim_huba_isplaying("huba_zatvorena")) {
                if (anim_huba.GetCurrentAnimatorStateInfo(0).normalizedTime < 1) {
                    ready_to_eat = false;
                    // The name picks the grip: "raketa0" uses the smallest mouth, "sud_plechovy02"
                    // or "_mala_huba" the small one, anything else the full one.
                    if (do_huba.predmet_na_zozratie.name.IndexOf("raketa0") > -1) {
                        anim_huba.SetTrigger("goto_huba_predmet_mala2");
                    } else if(do_huba.predmet_na_zozratie.name.IndexOf("sud_plechovy02") > -1 || do_huba.predmet_na_zozratie.name.IndexOf("_mala_huba") > -1) {
                        anim_huba.SetTrigger("goto_huba_predmet_mala");
                    } else {
                        anim_huba.SetTrigger("goto_huba_predmet");
                    }
                    nastav_zradlo_podla_predmetu();
                    // Clearing btn02_released means spitting needs a later release than the one
                    // that caused the grab.
                    _ovladanie.btn02_released = false;
                }
                
            }
        }
        // Covers all three holding states set by the triggers above.
        if (anim_huba_isplaying("huba_predmet") || anim_huba_isplaying("huba_predmet_mala") || anim_huba_isplaying("huba_predmet_mala2")) {
            if (!anim_huba_willbeplaying("huba_zozratie_predmetu") && !_game.well_done_vybehlo && !_game.failed_vybehlo) {

                if (_ovladanie.btn02_released && Time.time - cas_vyplutia > 0.3f) {
                    vypluj_predmet();
                    cas_vyplutia = Time.time;
                    _ovladanie.btn02_released = false;
                } 
        }
    }
    }

    /// <summary>
    /// Same gating as a grab, but the target takes damage at once and nothing is held.
    /// </summary>
    private void cekuj_kusnutie_predmetu() {
        //ZRANENIE KUSAVKOU
        if (ready_to_eat && do_huba.predmet_na_kusnutie != null && cas_level > 1) {

            if (!otvorenie_huby && anim_huba_isplaying("huba_zatvorena")) {
                if (anim_huba.GetCurrentAnimatorStateInfo(0).normalizedTime < 1) {
                    ready_to_eat = false;

                    vykonaj_poskodenie_kusnutim();

                }

            }
        }

    }
    /// <summary>
    /// Applies the bite by target name: "karoseria" damages and pushes the car, wood names break,
    /// "kusavka_lano" frees the tied dino, "kusavka_iskra" is destroyed. A name may match more than
    /// one check.
    /// </summary>
    private void vykonaj_poskodenie_kusnutim() {
        //  CENTRALKA NA KUSNUTIE
        if (do_huba.predmet_na_kusnutie.name == "karoseria") {

            // Damage is 34 divided by the car's koef_vydrz.
            do_huba.predmet_na_kusnutie.transform.parent.GetComponent<auto_skript>().zivot -= 34 / do_huba.predmet_na_kusnutie.transform.parent.GetComponent<auto_skript>().koef_vydrz;

            zradlo.parent.Find("iskra_silna").GetComponent<ParticleSystem>().Play();

            facing_right_f = 1;
            if (!facing_right) facing_right_f = -1;

            // 750 units of horizontal force at the mouth position, toward the facing direction.
            do_huba.predmet_na_kusnutie.GetComponentInParent<Rigidbody2D>().AddForceAtPosition(new Vector2(750 * facing_right_f, 0), huba.transform.position);

            foreach (Transform child in do_huba.predmet_na_kusnutie.transform)
                if ((child.name.IndexOf("farba") > -1) && child.gameObject.activeSelf) {
                    _moje.skrabanec(child, huba.transform.position);
                }

            _moje.vytvor_objekt("crepiny_auto_maly_pocet", huba.transform.position);

        }

        if (do_huba.predmet_na_kusnutie.name.IndexOf("bedna_drevena") > -1 || do_huba.predmet_na_kusnutie.name.IndexOf("sud_dreveny") > -1 || do_huba.predmet_na_kusnutie.name.IndexOf("nabytok") > -1)
            do_huba.predmet_na_kusnutie.GetComponent<rozbitie>().rozbitie_dreva();

        // The phase is set before the release, so a second bite on the rope cannot run it again.
        if (do_huba.predmet_na_kusnutie != null && do_huba.predmet_na_kusnutie.name.IndexOf("kusavka_lano") > -1 && dino_sputany_faza != "slobodny") {
            dino_sputany_faza = "slobodny";
            vykonaj_odkusnutie_dina();
        }

        if (do_huba.predmet_na_kusnutie != null && do_huba.predmet_na_kusnutie.name.IndexOf("kusavka_iskra") > -1) {

            zradlo.parent.Find("iskra_silna").GetComponent<ParticleSystem>().Play();
            _moje.vytvor_objekt("crepiny_auto_maly_pocet", do_huba.predmet_na_kusnutie.transform.position);
            ps.zahraj_shot("metal_break");
            ps.zahraj_shot("lano");
            Destroy(do_huba.predmet_na_kusnutie);
        }
    }
    /// <summary>
    /// Bites a person on release under the same timing as items: plays meat sounds, shows a copy of
    /// the person in the mouth, kills them and hides the real one. While held, a later release
    /// swallows.
    /// </summary>
    private void cekuj_zranie_panka() {
        //ZRANENIE A ZOZRATIE PANKA 
        if (ready_to_eat && do_huba.panko_na_zozratie != null && cas_level > 1) {
            if (!otvorenie_huby && anim_huba_isplaying("huba_zatvorena")) {
                if (anim_huba.GetCurrentAnimatorStateInfo(0).normalizedTime < 1) {
                    ready_to_eat = false;

                    zahraj_maso();
                    anim_huba.SetTrigger("goto_huba_panko");
                    // Runs before zivot is zeroed below, so a person alive at the bite gets no
                    // blood or burn marks copied.
                    nastav_zradlo_podla_panka();

                    // Only a living person screams and gets the in-mouth struggle animation, 0.1 s
                    // later.
                    if (do_huba.panko_na_zozratie.GetComponent<panko_controller>().zivot > 0) {
                        zahraj_rev_clovek();
                        LeanTween.delayedCall(0.1f, () => { Animator anim_pre_zradlo = zradlo.GetComponent<Animator>(); anim_pre_zradlo.SetTrigger("goto_panko_v_hube"); });
                    }

                    do_huba.panko_na_zozratie.GetComponent<panko_controller>().zivot = 0;

                    panko_v_papuli = do_huba.panko_na_zozratie;
                    // Without a ragdoll the person drops their weapon; with one, the ragdoll is
                    // hidden instead.
                    if (panko_v_papuli.GetComponent<panko_controller>().ragdoll2 == null) do_huba.panko_na_zozratie.GetComponent<panko_controller>().odhod_zbran();

                    if (panko_v_papuli.GetComponent<panko_controller>().ragdoll2 != null) panko_v_papuli.GetComponent<panko_controller>().ragdoll2.SetActive(false);
                    panko_v_papuli.GetComponent<panko_controller>().prave_zrany = true;
                    // Deactivated, not destroyed, until prehltni_panka destroys it.
                    panko_v_papuli.SetActive(false);
                    
                    _ovladanie.btn02_released = false;
                }
            }
        }
        // Swallowing is allowed only while holding, not already moving to huba_zozratie_panka, and
        // before the level ends.
        if (anim_huba_isplaying("huba_panko") && !anim_huba_willbeplaying("huba_zozratie_panka") && !_game.well_done_vybehlo && !_game.failed_vybehlo) {
 
            if (_ovladanie.btn02_released) {
                prehltni_panka();
                _ovladanie.btn02_released = false;
            }
        }
    }

    /// <summary>
    /// Counts the eaten person, adds 250 score at the mouth, plays the swallow animations and
    /// destroys the held person with any ragdoll. Needs panko_v_papuli to be set by a previous
    /// bite.
    /// </summary>
    public void prehltni_panka() {
        _game.pocet_eaten++;
        _game.pridaj_score(250, huba.transform.position + Vector3.up*0, true);

        anim_huba.SetTrigger("goto_huba_zozratie_panka");
        Animator anim_pre_zradlo = zradlo.GetComponent<Animator>();
        anim_pre_zradlo.SetTrigger("goto_panko_v_hube");
        anim_pre_zradlo.SetTrigger("goto_panko_v_hube2");
                    
        ready_to_eat = false;

        //pockaj - kontakt
        huba.GetComponent<Collider2D>().enabled = false;
        // For 0.1 s the mouth trigger detects nothing.
        LeanTween.delayedCall(0.1f, () => { huba.GetComponent<Collider2D>().enabled = true; });

       // The ragdoll is a separate object and would remain if only the person were destroyed.
       if (panko_v_papuli.GetComponent<panko_controller>().ragdoll2 != null)
            Destroy(panko_v_papuli.GetComponent<panko_controller>().ragdoll2);
        Destroy(panko_v_papuli);
    }

    /// <summary>
    /// Acts on the in-mouth copy by name. A car spawns a wreck copy, a barrel or rocket reactivates
    /// the original at the copy's pose and launches it, and an ammobox or "_na_zozratie" item is
    /// eaten for score. Ammo is added to the matching weapon count.
    /// </summary>
    void vypluj_predmet() {


        ready_to_eat = false;
        //pockaj - kontakt
        huba.GetComponent<Collider2D>().enabled = false;
        LeanTween.delayedCall(0.1f, () => { huba.GetComponent<Collider2D>().enabled = true; });

        // The head's right axis, reversed when facing left, since the flipped scale reverses the
        // visual direction.
        Vector2 smer_vypl = huba.transform.right;
        if (!facing_right) smer_vypl *= -1;


        // Set to false for eaten items; when it stays true the copy is hidden and the mouth closes
        // at the end.
        bool vypluvanie = true; //ci sa ma vo veci vypluvat, (napr. pri zozrati predmetu nie);

        // CENTRALKA
        if (skutocny_predmet_v_hube.name.IndexOf("auto") > -1) {

            

            // The world car was destroyed when it was grabbed, so the wreck comes from the
            // in-mouth copy's vrak child.
            GameObject vrak_central = skutocny_predmet_v_hube.transform.Find("karoseria/vrak").gameObject;

           
                // Created at scene root, so lossyScale keeps its on-screen size before it is
                // parented to bordel.
                GameObject copy_vrakcentral = Instantiate(vrak_central, vrak_central.transform.position, vrak_central.transform.rotation);
                copy_vrakcentral.transform.localScale = vrak_central.transform.lossyScale;
                copy_vrakcentral.GetComponent<Collider2D>().enabled = true;
                copy_vrakcentral.GetComponent<Rigidbody2D>().simulated = true;
                copy_vrakcentral.transform.parent = GameObject.Find("bordel").transform;
                copy_vrakcentral.name = "vrak";
                copy_vrakcentral.SetActive(true);
            

            // Pushed 500 along the spit direction and spun against the facing sign.
            copy_vrakcentral.GetComponent<Rigidbody2D>().AddForce(smer_vypl*500);
            copy_vrakcentral.GetComponent<Rigidbody2D>().AddTorque(-200 * smer);

            _moje.vytvor_objekt("vybuch_moj_maly", copy_vrakcentral.transform.position);
            Camera.main.GetComponent<_game>().pridaj_score(200, copy_vrakcentral.transform.position + Vector3.up * 1, true);
        }


        //SUDOK
        if (skutocny_predmet_v_hube.name.IndexOf("sud_plechovy") > -1) {

            // The original barrel was only deactivated, so it reappears where the copy was and is
            // pushed with 200.
            buduci_vypluty_predmet.transform.position = skutocny_predmet_v_hube.transform.position;
            buduci_vypluty_predmet.transform.rotation = skutocny_predmet_v_hube.transform.rotation;
            buduci_vypluty_predmet.SetActive(true);
            buduci_vypluty_predmet.GetComponent<Rigidbody2D>().AddForce(smer_vypl * 200);
            buduci_vypluty_predmet.GetComponent<Rigidbody2D>().AddTorque(50*smer);
            ready_to_eat = false;
        }

        // RAKETA
        if (skutocny_predmet_v_hube.name.IndexOf("raketa0") > -1) {


            // The reused rocket becomes the dino's own shot at speed 10 with its homing target
            // cleared.
            buduci_vypluty_predmet.GetComponent<raketa_skript>().rychlost = 10;
            buduci_vypluty_predmet.GetComponent<raketa_skript>().moja_strela = true;

            buduci_vypluty_predmet.transform.Find("detektor_raketa").GetComponent<detektor_raketa>().target = null;

            buduci_vypluty_predmet.transform.position = skutocny_predmet_v_hube.transform.position;
            buduci_vypluty_predmet.transform.rotation = skutocny_predmet_v_hube.transform.rotation;
            // Facing left turns it by 180° so it flies away from the mouth.
            if (!facing_right) LeanTween.rotateZ(buduci_vypluty_predmet, buduci_vypluty_predmet.transform.rotation.eulerAngles.z + 180, 0);

            // Moved to the strela layer with a trigger collider.
            buduci_vypluty_predmet.layer = LayerMask.NameToLayer("strela");

            buduci_vypluty_predmet.GetComponent<Collider2D>().isTrigger = true;
            buduci_vypluty_predmet.GetComponent<raketa_skript>().enabled = true;
            buduci_vypluty_predmet.transform.Find("detektor_raketa").gameObject.SetActive(true);
            buduci_vypluty_predmet.transform.Find("chvost").gameObject.SetActive(true);
            buduci_vypluty_predmet.transform.Find("nitro_snd").gameObject.SetActive(true);
            buduci_vypluty_predmet.SetActive(true);


            predmet_zradlo.parent.Find("iskra").GetComponent<ParticleSystem>().Play();
            ps.zahraj_shot("metal_break");

            ready_to_eat = false;
        }
        //AMMOBOX
        if (skutocny_predmet_v_hube.name.IndexOf("ammobox_") > -1) {
            // Ammoboxes are always eaten, worth 250 score.
            Camera.main.GetComponent<_game>().pridaj_score(250, huba.transform.position + Vector3.up * 0, true);

            predmet_zradlo.parent.Find("iskra").GetComponent<ParticleSystem>().Play();
            vypluvanie = false;

            anim_huba.SetTrigger("goto_huba_zozratie_predmetu");
            skutocny_predmet_v_hube.transform.Find("particles").gameObject.SetActive(false);

            // Each branch replaces the entry and appends it at the end, e.g. "minigun 100" plus a
            // 50-round box becomes "minigun 150" as the last entry, so the refilled weapon becomes
            // active after the rebuild.
            int pridany_ammo = buduci_vypluty_predmet.GetComponent<ammobox_skript>().pocet_nabojov;

            if (skutocny_predmet_v_hube.name.IndexOf("minigun") > -1) {
                vymaz_polozku_podla_substring("minigun");
                weapon_bary_string.Add("minigun " + (pocet_striel_minigun += pridany_ammo));
            }
            if (skutocny_predmet_v_hube.name.IndexOf("lasergun") > -1) {
                vymaz_polozku_podla_substring("lasergun");
                weapon_bary_string.Add("lasergun " + (pocet_striel_lasergun += pridany_ammo));
            }
            if (skutocny_predmet_v_hube.name.IndexOf("firegun") > -1) {
                vymaz_polozku_podla_substring("firegun");
                weapon_bary_string.Add("firegun " + (pocet_striel_firegun += pridany_ammo));
            }

            if (skutocny_predmet_v_hube.name.IndexOf("rocketgun") > -1) {
                vymaz_polozku_podla_substring("rocketgun");
                weapon_bary_string.Add("rocketgun " + (pocet_rakiet += pridany_ammo));
            }
            // The rebuild waits 0.75 s and then resets the original counts, so the bar restarts at
            // 100.
            LeanTween.delayedCall(0.75f, () => {
                nastav_weapon_bary();
                nastav_zbran_rex();
            });

            ready_to_eat = false;

        }





            //vsetko co nic nerozsekava (nabojovka)
            if (meno_predmetu.IndexOf("_na_zozratie") > -1) {
            // Items whose name contains "_na_zozratie" are eaten for 150 and never spat out.
            Camera.main.GetComponent<_game>().pridaj_score(150, huba.transform.position + Vector3.up * 0, true);

            vypluvanie =false;

            anim_huba.SetTrigger("goto_huba_zozratie_predmetu");
            ready_to_eat = false;
        }

        //i inak
        if (vypluvanie) { deaktivuj_predmet_zradlo();  anim_huba.SetTrigger("goto_huba_zatvorena"); }

    }

    /// <summary>
    /// Hides every copy and their container.
    /// </summary>
    public void deaktivuj_predmet_zradlo () {
        foreach (Transform child in predmet_zradlo) child.gameObject.SetActive(false);
        predmet_zradlo.gameObject.SetActive(false);
    }
    /// <summary>
    /// Time.time of the last spit, for the 0.3 s gap.
    /// </summary>
    float cas_vyplutia = 0;
    /// <summary>
    /// Head child holding one prepared copy per grabbable item type.
    /// </summary>
    Transform predmet_zradlo;
    /// <summary>
    /// The copy currently shown in the mouth.
    /// </summary>
    GameObject skutocny_predmet_v_hube;
    /// <summary>
    /// Name matched against copy names; for cars it is the car's name, possibly with the "naopak_"
    /// prefix.
    /// </summary>
    string meno_predmetu;
    /// <summary>
    /// The real world object hidden while its copy is shown; barrels and rockets reuse it when
    /// spat. Cars never set it, because their world object is destroyed.
    /// </summary>
    GameObject buduci_vypluty_predmet;
    /// <summary>
    /// Chooses which prepared copy to show for the item in reach and configures it through
    /// nastav_predmet_v_hube.
    /// </summary>
    private void nastav_zradlo_podla_predmetu()
    {
        // Looked up on each grab; vypluj_predmet and deaktivuj_predmet_zradlo rely on the value
        // set here.
        predmet_zradlo = transform.Find("trex_anim/hips/spine/neck/head/predmet_zradlo");

        meno_predmetu = do_huba.predmet_na_zozratie.name;

        // A car is bitten by its body, so the name comes from the parent car, and any passengers
        // are released.
        if (do_huba.predmet_na_zozratie.name == "karoseria") {
            meno_predmetu = do_huba.predmet_na_zozratie.transform.parent.name;


            //naplasuj pasazierov z auta ak tam nejaki su

            Transform pasazieri_trans = do_huba.predmet_na_zozratie.transform.parent.parent.Find("pasazieri");
            if (pasazieri_trans != null && pasazieri_trans.childCount != 0) {
                print("mam pasazierov");
                pasazieri_trans.GetComponent<pasazieri_skript>().vypusti_pasazierov(true);
            }



            // Starts from the facing sign and flips again for a mirrored car: facing left with a
            // car scale x below 0 gives 1. At -1 a "naopak_" copy is used when one exists.
            int smer_objektu = 1;
            if (!facing_right) smer_objektu *= -1;
            if (do_huba.predmet_na_zozratie.transform.parent.localScale.x < 0) smer_objektu *= -1;

            if (smer_objektu == -1 && predmet_zradlo.Find("naopak_" + meno_predmetu) != null) meno_predmetu = "naopak_" + meno_predmetu;

            ps.zahraj_shot("metal_break");
            predmet_zradlo.parent.Find("iskra").GetComponent<ParticleSystem>().Play();
        }
        
        if (do_huba.predmet_na_zozratie.name.IndexOf("sud_plechovy") > -1 || do_huba.predmet_na_zozratie.name.IndexOf("raketa0") > -1 ) {

            meno_predmetu = do_huba.predmet_na_zozratie.name;

            ps.zahraj_shot("metal_break");
            predmet_zradlo.parent.Find("iskra").GetComponent<ParticleSystem>().Play();
        }

        // A copy is chosen when meno_predmetu starts with its name, e.g. "sud_plechovy02" matches
        // a copy named "sud_plechovy". If several match, the last one visited becomes
        // skutocny_predmet_v_hube.
        foreach (Transform child in predmet_zradlo) {
            if (meno_predmetu.IndexOf(child.name) == 0) {
                child.gameObject.SetActive(true);
                skutocny_predmet_v_hube = child.gameObject;
                nastav_predmet_v_hube(child);
            } else {
                child.gameObject.SetActive(false);
            }
        }
        predmet_zradlo.gameObject.SetActive(true);
    }
    /// <summary>
    /// "krv" for items containing "_na_zozratie", "metal" for ammoboxes; other kinds leave the
    /// previous value.
    /// </summary>
    [HideInInspector]
    public string typ_zradla = string.Empty;
    /// <summary>
    /// Prepares the copy by kind. Each kind moves it to the "zradlo" sorting layer and turns off
    /// its colliders and rigidbodies so it rides with the head; most kinds also hide the original.
    /// Edible items add blood effects and a mask.
    /// </summary>
    private void nastav_predmet_v_hube(Transform tr) {
        //z akeho materialu je predmet v hube

        if (meno_predmetu.IndexOf("_na_zozratie") > -1) {
            //ak ho lahko strihame
            typ_zradla = "krv";
            if (typ_zradla == "krv") {
                predmet_zradlo.parent.Find("iskra").GetComponent<ParticleSystem>().Play();
                transform.Find("trex_anim/hips/spine/neck/head").GetComponent<krv_huba_skript>().zapni_blood1();
                transform.Find("trex_anim/hips/spine/neck/head").GetComponent<krv_huba_skript>().zahraj_maso();

            }

            // Inactive children are included (true), so parts shown later stay inert too.
            tr.GetComponent<SortingGroup>().sortingLayerName = "zradlo";
            Transform[] all_colliders = tr.GetComponentsInChildren<Transform>(true);
            foreach (Transform child in all_colliders) {
                if (child.GetComponent<Collider2D>() != null) child.GetComponent<Collider2D>().enabled = false;
                if (child.GetComponent<Rigidbody2D>() != null) child.GetComponent<Rigidbody2D>().simulated = false;
            }

            // The original waits hidden until a spit or swallow.
            buduci_vypluty_predmet = do_huba.predmet_na_zozratie;
            buduci_vypluty_predmet.SetActive(false);
           
            _moje.aplikuj_masku_zradlo(tr.gameObject, predmet_zradlo.parent.Find("maska_zradlo").gameObject);
        }
        //AMMOBOX
        if (tr.name.IndexOf("ammobox_") > -1) {
            typ_zradla = "metal";
            tr.GetComponent<SortingGroup>().sortingLayerName = "zradlo";
            Transform[] all_colliders = tr.GetComponentsInChildren<Transform>(true);
            foreach (Transform child in all_colliders) {
                if (child.GetComponent<Collider2D>() != null) child.GetComponent<Collider2D>().enabled = false;
                if (child.GetComponent<Rigidbody2D>() != null) child.GetComponent<Rigidbody2D>().simulated = false;
            }
            predmet_zradlo.parent.Find("iskra").GetComponent<ParticleSystem>().Play();
            ps.zahraj_shot("metal_break");
            buduci_vypluty_predmet = do_huba.predmet_na_zozratie;
            buduci_vypluty_predmet.SetActive(false);
            
            
            _moje.aplikuj_masku_zradlo(tr.gameObject, predmet_zradlo.parent.Find("maska_zradlo").gameObject);
        }

        //SUD
        if (tr.name.IndexOf("sud_plechovy") > -1) {

            tr.GetComponent<SortingGroup>().sortingLayerName = "zradlo";
            Transform[] all_colliders = tr.GetComponentsInChildren<Transform>(true);
            foreach (Transform child in all_colliders) {
                if (child.GetComponent<Collider2D>() != null) child.GetComponent<Collider2D>().enabled = false;
                if (child.GetComponent<Rigidbody2D>() != null) child.GetComponent<Rigidbody2D>().simulated = false;
            }
            predmet_zradlo.parent.Find("iskra").GetComponent<ParticleSystem>().Play();
            buduci_vypluty_predmet = do_huba.predmet_na_zozratie;
            buduci_vypluty_predmet.SetActive(false);
        }

        //RAKETA
        if (tr.name.IndexOf("raketa0") > -1) {
            tr.GetComponent<SortingGroup>().sortingLayerName = "zradlo";
            Transform[] all_colliders = tr.GetComponentsInChildren<Transform>(true);
            // The copy's rocket script is turned off so the copy cannot fly on its own.
            tr.GetComponent<raketa_skript>().enabled = false;
            foreach (Transform child in all_colliders) {
                if (child.GetComponent<Collider2D>() != null) child.GetComponent<Collider2D>().enabled = false;
                if (child.GetComponent<Rigidbody2D>() != null) child.GetComponent<Rigidbody2D>().simulated = false;
            }
            predmet_zradlo.parent.Find("iskra").GetComponent<ParticleSystem>().Play();
            buduci_vypluty_predmet = do_huba.predmet_na_zozratie;
            buduci_vypluty_predmet.SetActive(false);
        }

        //STIHANIE CENTRALKY
        if (tr.name.IndexOf("auto") > -1) {

            // The colour index comes from the world car, read before that car is destroyed below.
            int farba_auta_int = do_huba.predmet_na_zozratie.transform.parent.GetComponent<auto_skript>().farba_auta;
            tr.GetComponent<auto_skript>().enabled = false;
            if (tr.GetComponent<policecar_skript>() != null) tr.GetComponent<policecar_skript>().enabled = false;
            tr.GetComponent<SortingGroup>().sortingLayerName = "zradlo";
            Transform[] all_colliders = tr.GetComponentsInChildren<Transform>(true);
            foreach (Transform child in all_colliders) {
                if (child.GetComponent<Collider2D>() != null) child.GetComponent<Collider2D>().enabled = false;
                if (child.GetComponent<WheelJoint2D>() != null) child.GetComponent<WheelJoint2D>().enabled = false;
                if (child.GetComponent<Rigidbody2D>() != null) child.GetComponent<Rigidbody2D>().simulated = false;
            }

            //naplasuj farbu auticka
            Transform karoseria = tr.Find("karoseria");
            foreach (Transform child in karoseria) {
                if (child.name.IndexOf("farba") == 0) {
                    // Children whose names start with "farba" are matched by their last two
                    // characters as a number, e.g. a child ending in "03" is shown when farba_auta
                    // is 3; the other colour children are hidden.
                    if (farba_auta_int == int.Parse(_moje.last_characters(child.name, 2))) {
                        child.gameObject.SetActive(true);
                    } else {
                        child.gameObject.SetActive(false);
                    }
                }
            }

            _moje.aplikuj_masku_zradlo(tr.gameObject, predmet_zradlo.parent.Find("maska_zradlo").gameObject);
            // Destroys the whole world car; spitting later spawns a wreck from the copy.
            Destroy(do_huba.predmet_na_zozratie.transform.parent.gameObject);
        }
    }

    /// <summary>
    /// Dresses the in-mouth figure like the bitten person: it copies the appearance strings, sets
    /// weapon "00", refreshes sprites and sort order, and strips old marks. For a person already
    /// dead with a ragdoll, it copies the ragdoll's marks onto the matching sprites.
    /// </summary>
    private void nastav_zradlo_podla_panka()
    {
        Transform zradlo = transform.Find("trex_anim/hips/spine/neck/head/panko_zradlo");
        Transform panko = do_huba.panko_na_zozratie.transform;

        zradlo.GetComponent<nastav_panka_skript>().typ_string = panko.GetComponent<nastav_panka_skript>().typ_string;
        zradlo.GetComponent<nastav_panka_skript>().typ_vlasy_string = panko.GetComponent<nastav_panka_skript>().typ_vlasy_string;
        zradlo.GetComponent<nastav_panka_skript>().typ_kosela_string = panko.GetComponent<nastav_panka_skript>().typ_kosela_string;
        zradlo.GetComponent<nastav_panka_skript>().typ_gate_string = panko.GetComponent<nastav_panka_skript>().typ_gate_string;
        zradlo.GetComponent<nastav_panka_skript>().typ_topanky_string = panko.GetComponent<nastav_panka_skript>().typ_topanky_string;
        zradlo.GetComponent<nastav_panka_skript>().typ_ciapka_string = panko.GetComponent<nastav_panka_skript>().typ_ciapka_string;
        // "00" is written in place of the person's own weapon value.
        zradlo.GetComponent<nastav_panka_skript>().typ_zbran_string = "00";
        zradlo.GetComponent<nastav_panka_skript>().nastav_obrazky();
        zradlo.GetComponent<nastav_panka_skript>().nastav_hladiny(false);

        // Marks left from an earlier meal are removed and their sprites get the material loaded
        // from Resources as "sprites-default".
        krvavnicka_skript[] krvavnicky = zradlo.GetComponentsInChildren<krvavnicka_skript>(true);
        Material shader_puvodny = Resources.Load("sprites-default", typeof(Material)) as Material;
        foreach (krvavnicka_skript child in krvavnicky) {
            child.transform.parent.GetComponent<SpriteRenderer>().material = shader_puvodny;
            Destroy(child.gameObject);
        }


        // Read through do_huba, so panko_na_zozratie must still be set when this runs.
        GameObject ragdollmoj = do_huba.panko_na_zozratie.GetComponent<panko_controller>().ragdoll2;
        // A burned ragdoll passes its marks on as opekacka, any other as krvavnicka.
        if (ragdollmoj != null && panko.GetComponent<panko_controller>().zivot <= 0 && panko.GetComponent<panko_controller>().smrt_uhorenim) {
            krvavnicka_skript[] krvavnicky_ragdoll = ragdollmoj.GetComponentsInChildren<krvavnicka_skript>(false);

            SpriteRenderer[] vsetky_spr = zradlo.GetComponentsInChildren<SpriteRenderer>(false);
            foreach (krvavnicka_skript krv in krvavnicky_ragdoll)
                foreach (SpriteRenderer spr in vsetky_spr) {
                    // A mark matches a sprite when the names agree on the sprite, its parent and
                    // the next level up, with "ragdoll" and "bone" removed; e.g. "ragdoll_arm" and
                    // "bone_arm" both give "_arm".
                    string krv_string = krv.transform.parent.parent.parent.name.Replace("ragdoll", string.Empty);
                    string spr_string = spr.transform.parent.parent.name.Replace("bone", string.Empty);
                    if (krv.transform.parent.name == spr.name && krv.transform.parent.parent.name == spr.transform.parent.name && krv_string == spr_string)
                        _moje.opekacka(spr.transform);
                }
        }

        if (ragdollmoj != null && panko.GetComponent<panko_controller>().zivot <= 0 && !panko.GetComponent<panko_controller>().smrt_uhorenim) {
            krvavnicka_skript[] krvavnicky_ragdoll = ragdollmoj.GetComponentsInChildren<krvavnicka_skript>(false);
            SpriteRenderer[] vsetky_spr = zradlo.GetComponentsInChildren<SpriteRenderer>(false);
            foreach (krvavnicka_skript krv in krvavnicky_ragdoll)
                foreach (SpriteRenderer spr in vsetky_spr) {
                    string krv_string = krv.transform.parent.parent.parent.name.Replace("ragdoll", string.Empty);
                    string spr_string = spr.transform.parent.parent.name.Replace("bone", string.Empty);
                    if (krv.transform.parent.name == spr.name && krv.transform.parent.parent.name == spr.transform.parent.name && krv_string == spr_string)
                        _moje.krvavnicka(spr.transform);
                }
        }
    }

    /// <summary>
    /// Jump and landing state machine. A jump starts from the pad detector with up held and a
    /// released-then-re-pressed key. Falls get extra gravity, landings trigger on contact, and a
    /// fall animation stuck on the ground for over 0.1 s is forced into landing.
    /// </summary>
    private void nastav_skok()
    {
        if (ready_to_jump && move_y == 1 && dotyk_detektor && !je_v_skoku)
        {
            ready_to_jump = false;
            je_v_skoku = true;
            anim.Play("dino_jump");
            // Velocity is zeroed first, so every jump has the same height whatever the prior
            // motion.
            rb.velocity = Vector2.zero;

            // Vertical force 360, plus 250 toward the input direction; none sideways without
            // input.
            rb.AddForce(new Vector2(move_x * 250, 360));
        }
        // Re-arms the jump only after up is released while touching the ground, so holding up does
        // not bounce.
        if (move_y == 0 && dotyk_poda)
        {
            ready_to_jump = true;

        }

        // Adds -25 per step while falling slower than 10 units per second, so descents speed up.
        if (anim_isplaying("dino_falling")) {
            if (rb.velocity.y < 0) {

                if (rb.velocity.y > -10)
                    rb.AddForce(new Vector2(0, -25));
            }
        }
        // Landing needs pad contact, no upward motion and no landing already underway.
        if (anim_isplaying("dino_falling") && dotyk_detektor) {
            
            if (rb.velocity.y <= 0 && !je_v_landingu) {
                je_v_landingu = true;
                je_v_skoku = false;
                anim.SetTrigger("dino_land");

            }
        }

        // Any return to idle ends the airborne state.
        if (anim_isplaying("dino_idle")) {
            je_v_skoku = false;

        }
        if (anim_isplaying("dino_landing") && je_v_landingu) je_v_landingu = false;

        // Walking off an edge: the pad detector loses contact this step and no jump or fall
        // animation is running.
        if (dotyk_detektor == false && dotyk_detektor_zaloha == true && !anim_isplaying("dino_falling") && !anim_isplaying("dino_landing") && !anim_isplaying("dino_jump")) {
            je_v_skoku = true;
            anim.SetTrigger("goto_dino_falling");
        }
        if (anim_isplaying("dino_falling")) {
            if (rb.velocity.y <= 0.2f && dotyk_poda) {


                // Inside FixedUpdate, Time.deltaTime gives the fixed step, so this counts physics
                // time.
                trvanie_zaseknutia += Time.deltaTime;
                if (trvanie_zaseknutia > 0.1f) {
                    trvanie_zaseknutia = 0;
                    je_v_landingu = true;
                    je_v_skoku = false;
                    anim.Play("dino_landing");

                    print("odstranenine zaseknutia");
                }

            } else trvanie_zaseknutia = 0;

        } else trvanie_zaseknutia = 0;

        // Stored for the edge detection on the next step.
        dotyk_detektor_zaloha = dotyk_detektor;
        dotyk_poda_zaloha = dotyk_poda;
    }
    /// <summary>
    /// Time the fall animation has stayed on the ground with little vertical motion.
    /// </summary>
    float trvanie_zaseknutia = 0;

    /// <summary>
    /// Reduces the joystick to -1, 0 or 1 and derives speed; input is zero once the level is won or
    /// failed.
    /// </summary>
    void nastav_input()
    {
        if (!_game.well_done_vybehlo && !_game.failed_vybehlo) {
            // Scaling by 3 and truncating gives a dead zone below one third: 0.3 becomes 0.9, then
            // 0; 0.4 becomes 1.2, then 1; -0.5 becomes -1.5, then -1.
            move_x = (int)(_ovladanie.joystick01_vec().x * 3);
            if (move_x > 0) move_x = 1;
            if (move_x < 0) move_x = -1;

            move_y = (int)(_ovladanie.joystick01_vec().y * 3);
            if (move_y > 0) move_y = 1;
            if (move_y < 0) move_y = -1;
        } else {
            move_x = 0;
            move_y = 0;
        }

        // Uses pohyb_dopredu from the previous physics step, since nastav_polohu sets it later.
        speed = Mathf.Abs(rb.velocity.x) * pohyb_dopredu;

        anim.SetFloat("Speed", speed);
    }

    /// <summary>
    /// Turns when the stick passes 0.25, below the one-third movement dead zone, so the dino can
    /// turn in place. Turning is blocked while tied, after the level ends, or while the mouth
    /// button is held.
    /// </summary>
    private void nastav_orientaciu()
    {
        if (dino_sputany_faza == "sputany") return;

        if (_game.well_done_vybehlo || _game.failed_vybehlo) return;
        if (_ovladanie.joystick01_vec().x < -0.25f && facing_right == true && !_ovladanie.btn02_down) { 

            facing_right = false;

            // Mirrors the whole body by the sign of x scale.
            transform.localScale = new Vector3(-1, 1, 1)*scale_rex;
        }

        if (_ovladanie.joystick01_vec().x > 0.25f && facing_right == false && !_ovladanie.btn02_down) { 

            facing_right = true;

            transform.localScale = new Vector3(1, 1, 1) * scale_rex;
        }

        if (facing_right) {
            smer = 1;
        } else {
            smer = -1;
        }

    }

    /// <summary>
    /// Air control while jumping or falling and not crouching. It pushes with half force, 35,
    /// toward the input while below 0.6 × max_rychlost, i.e. 6, or when the input opposes the
    /// current motion.
    /// </summary>
    private void nastav_polohu_pri_pade()
    {
        if (dino_cupi) return;
        if (dotyk_poda) return;
        if (anim_isplaying("dino_stop_run")) return;
        if (!je_v_skoku) return;

        float smer_x = 0;
        if (move_x > 0) smer_x = 1;
        if (move_x < 0) smer_x = -1;

        float rychlost_x = max_rychlost * 0.6f;

        if (Mathf.Abs(rb.velocity.x) < rychlost_x || (rb.velocity.x > rychlost_x && move_x < 0) || rb.velocity.x < rychlost_x && move_x > 0) { rb.AddRelativeForce(Vector2.right * smer_x * sila_posuvania *0.5f); }


    }


    /// <summary>
    /// Ground movement. Forward input pushes up to a slope-scaled cap, backward input walks in
    /// reverse, and releasing input stops or damps the dino depending on speed and animation.
    /// </summary>
    private void nastav_polohu()
    {
        if (dino_cupi) return;
        if (!dotyk_poda) return;
        if (anim_isplaying("dino_stop_run")) return;
        if (anim_isplaying("dino_falling")) return;
        if (je_v_skoku) return;
        if (!dotyk_poda) return;




        // Scales the forward cap; changed only on slopes.
        float rychlost_koef = 1;
        float rychlost_reverse = 1;

        bool walker = dotyk_walker;

        if (dotyk_walker) {

            // With slope contact, smer × angle below 180 limits the cap to 0.6 ×
            // koef_spomalenia_vystup, e.g. 6 at koef 1 for angle 20 facing right. Angle 340 facing
            // right keeps the full cap and turns off the walker animation. Facing left, the
            // product is negative for any positive angle, so that side always takes the slowed
            // branch.
            if (smer * uhol_walker < 180) {

                rychlost_koef = 0.6f; 

                rychlost_koef *= koef_spomalenia_vystup;

            } else {
                rychlost_koef = 1;
                if(koef_spomalenia_vystup != 1) rychlost_koef *= koef_spomalenia_vystup;
                walker = false;
            }

            // On slopes the reverse speed factor drops to 0.45.
            rychlost_reverse = 0.45f;
        }
        anim.SetBool("walker", walker);


        // Moving forward: reverse velocity is zeroed first, so a turn does not keep sliding the
        // old way.
        if (move_x > 0 && facing_right || move_x < 0 && !facing_right) {

            if (rb.velocity.x * smer < 0) rb.velocity = new Vector2(0, rb.velocity.y);
            pohyb_dopredu = 1;

            // Pushes 70 per step while below the cap, e.g. 10 on flat ground.
            if (Mathf.Abs(rb.velocity.x) < max_rychlost * rychlost_koef)
                rb.AddRelativeForce(Vector2.right * smer * sila_posuvania);

            // Hard clamp at 1.2 × cap, e.g. 12 on flat ground or 7.2 on a 0.6 slope.
            if (Mathf.Abs(rb.velocity.x) > max_rychlost * rychlost_koef * 1.2f) {
                rb.velocity = new Vector2(max_rychlost * rychlost_koef * smer * 1.2f, rb.velocity.y);
                print("spomalujem....");
            }


        }

        float push_reverse = 0.5f;

        // Moving against the facing direction: forward velocity is zeroed and the dino is pushed
        // backward with the full force.
        if (move_x > 0 && !facing_right || move_x < 0 && facing_right) {
            if (rb.velocity.x * smer > 0) rb.velocity = new Vector2(0, rb.velocity.y);
            pohyb_dopredu = -1;

            if (speed > -1 * max_rychlost * push_reverse*rychlost_reverse || speed >= 0)
                rb.AddRelativeForce(Vector2.right * smer * sila_posuvania * -1);
        }
        if (move_x == 0) {
            trvanie_move_x += Time.deltaTime;
        } else {
            trvanie_move_x = 0;
        }




        // Forward input was released and the dino is slowing. Above speed 4 with 0.1 s of no
        // input, a stop animation plays and speed is set to 3.8; otherwise speed shrinks by 10%
        // each step.
        if (move_x == 0 && speed_zaloha > speed && pohyb_dopredu == 1) { //DOPREDU

           
            if (anim_isplaying("dino_run") || anim_isplaying("dino_walk")) {
                if (speed > 4 && trvanie_move_x > 0.1f) {

                    trvanie_move_x = 0;
                    anim.SetTrigger("zastav_dina");
                    

                rb.velocity = new Vector2(smer * 3.8f, rb.velocity.y);

                } else {
                    rb.velocity = new Vector2(rb.velocity.x * 0.9f, rb.velocity.y);
                }
            }
        }
        // Slowing down while walking backward: speed shrinks by 10% each step.
        if (move_x == 0 && speed < 0 && speed_zaloha < speed && pohyb_dopredu == -1 && anim_isplaying("dino_walk_dozadu")) { // DOZADU

            rb.velocity = new Vector2(rb.velocity.x * 0.9f, rb.velocity.y);
        }
        //pri nabijani stoji
        if (anim_isplaying("dino_reload")) {
            // Horizontal motion is held at zero while the reload animation plays.
            rb.velocity = new Vector2(0, rb.velocity.y);
        }




        // Saved for the slowing test on the next step.
        speed_zaloha = speed;
    }

    /// <summary>
    /// Crouch on down, stand on release. Crouching on a drop-through platform edge for 0.3 s drops
    /// the dino through it.
    /// </summary>
    private void nastav_cupenie()
    {
        if (move_y == 0 && dino_cupi)
        {
            dino_cupi = false;
            if (anim_isplaying("dino_crawl") || anim_willbeplaying("dino_crawl")) anim.SetTrigger("anti_cupni_dina");

        }

        // Crouching starts only on the ground and cuts horizontal speed to 45%.
        if (move_y == -1 && dotyk_poda && dino_cupi == false)
        {
            dino_cupi = true;
            anim.SetTrigger("cupni_dina");
            rb.velocity = new Vector2(rb.velocity.x * 0.45f, rb.velocity.y);

        }
        EdgeCollider2D edge_coll = GetComponent<dotyk_platforma>().edge_coll;

        // Drop-through needs an enabled platform edge and every current ground contact to be a
        // platform contact, shown by equal contact counts.
        if(edge_coll != null && edge_coll.enabled && (GetComponent<dotyk_skript>().pocet_dotykov == GetComponent<dotyk_platforma>().pocet_dotykov)) {

            if (anim_willbeplaying("dino_crawl") || anim_isplaying("dino_crawl")) {
                trvanie_cupenia += Time.deltaTime;
                if (trvanie_cupenia > 0.3f) {
                    trvanie_cupenia = 0;

                    // The edge is ignored for 0.8 s so the body can fall clear; the dino's
                    // collider is also off for 0.1 s.
                    Physics2D.IgnoreCollision(edge_coll, GetComponent<Collider2D>(), true);
                    LeanTween.delayedCall(0.8f, () => { Physics2D.IgnoreCollision(edge_coll, GetComponent<Collider2D>(), false); });


                    je_v_skoku = true;
                    anim.SetTrigger("goto_dino_falling");
                    GetComponent<Collider2D>().enabled = false;
                    LeanTween.delayedCall(0.1f, () => { GetComponent<Collider2D>().enabled = true; });
                    
                }

            } else trvanie_cupenia = 0;
        } else trvanie_cupenia = 0;


        // A crawl animation without down input falls straight back to idle.
        if (anim_isplaying("dino_crawl")) {

            if (move_y != -1) anim.Play("dino_idle");


        }
    }

    /// <summary>
    /// Places the look target and the head IK target. While alive and playing, the target sits
    /// ahead of the dino and moves up or down with the second stick. After the end or death it
    /// looks at predmet_na_kukanie_po_well_done, or turns left when that is null.
    /// </summary>
    public void kukanie()
    {
        if (zivot > 0 && !_game.well_done_vybehlo && !_game.failed_vybehlo) {

            float vzdialenost = 3;

            // Target is 5 ahead, pulled back by half the vertical offset. With stick y = 1 facing
            // right, it sits at +3.5 in x and +4.25 in y from the dino.
            float kukatko_x = transform.position.x + smer * 5 - Mathf.Abs(_ovladanie.joystick02_vec().y*vzdialenost * 0.5f) * smer;
            float kukatko_y = transform.position.y + 1.25f + _ovladanie.joystick02_vec().y * vzdialenost;

            kukatko.position = new Vector2(kukatko_x, kukatko_y);


        } else {

            if (predmet_na_kukanie_po_well_done == null) {
                smer = -1;
                facing_right = false; 
                transform.localScale = new Vector3(-1, 1, 1)*scale_rex;
                kukatko.localPosition = new Vector3(-4, 0, 0);

            } else {
                kukatko.position = predmet_na_kukanie_po_well_done.transform.position;

                // Within 4.5 units of the object the dino backs away at 5 units per second.
                float dist_kukatka = kukatko.position.x - transform.position.x;
                float etcik = Mathf.Sign(dist_kukatka);

                if (Mathf.Abs(dist_kukatka) < 4.5f) {
                    rb.velocity = new Vector2(-5*etcik, rb.velocity.y);
                }
                // Faces toward the object from either side.
                if (transform.position.x > predmet_na_kukanie_po_well_done.transform.position.x && facing_right) {
                    facing_right = false;
                    transform.localScale = new Vector3(-1, 1, 1) * scale_rex;
                }
                if (transform.position.x < predmet_na_kukanie_po_well_done.transform.position.x && !facing_right) {
                    facing_right = true;
                    transform.localScale = new Vector3(1, 1, 1) * scale_rex;
                }


                if (facing_right) {
                    smer = 1;
                } else {
                    smer = -1;
                }
            }
        }

        // head_ik goes vzdialko units from bod_o along the target direction, rotated 20° toward
        // the facing side.
        Vector2 difference = kukatko.position - bod_o.position;
        Vector2 vektorik = difference.normalized * vzdialko;


        pridavok = 20;
        vektorik = Quaternion.Euler(0, 0, pridavok * smer) * vektorik;

        Vector2 vysl = (Vector2)bod_o.position + vektorik;

        // Radians to degrees.
        beta = Mathf.Atan2(kukatko.position.y - bod_o.position.y, kukatko.position.x - bod_o.position.x);
        beta *= 57.2957795f;

        // Facing left, negative angles are shifted up by 360 so the allowed range 80..240 stays
        // continuous.
        if (!facing_right && beta < 0) beta = beta + 360;

		if (facing_right)
		{
            if (beta < -60) beta = -60;
            if (beta > 100) beta = 100;
        }

        if (!facing_right)
        {
            if (beta > 240) beta = 240;
            if (beta < 80) beta = 80;
        }

        // The test uses strict bounds, so after clamping to a limit head_ik is not moved and keeps
        // its last position.
        if ((facing_right && beta > -60 && beta < 100) || (!facing_right && beta < 240 && beta > 80))
        {
            head_ik.position = vysl;

			if (facing_right)
			{
                // Facing right, beta 0 gives InverseLerp 0.5 and pridavok 2.5.
                float lerp = Mathf.InverseLerp(-90, 90, beta);
                pridavok = Mathf.Lerp(-10, 15, lerp);
            }
			if (!facing_right)
			{
                // Facing left the range runs from 270 to 90; beta 180 gives 0.5 and pridavok -2.5.
                float lerp = Mathf.InverseLerp(270, 90, beta);
                pridavok = Mathf.Lerp(10, -15, lerp);
            }
        }

        // strop_y 0 means no ceiling; otherwise the head stays at or below it.
        if (strop_y != 0) {
            if (head_ik.position.y > strop_y) {
                head_ik.position = new Vector2(head_ik.position.x, strop_y);
            }
        }

        // Under a ceiling the head is kept at least 1.8 units ahead of the body.
        if (strop_y != 0) {
            if (Mathf.Abs(head_ik.position.x - transform.position.x) < 1.8f) {
                head_ik.position = new Vector2(transform.position.x + 1.8f*smer, head_ik.position.y);
            }
        }
    }
    /// <summary>
    /// Ceiling height for the head; 0 disables both ceiling limits.
    /// </summary>
    [HideInInspector]
    public float strop_y = 0;
    public Vector2 kuk_pos = new Vector2();

 /// <summary>
 /// Holding the mouth button opens the mouth, roars on the first frame and arms ready_to_eat only
 /// in the open or closed state. Releasing closes it, and snaps audibly when it was open, armed and
 /// no person was in reach.
 /// </summary>
 private void otvaranie_huby()
    {
        if (_ovladanie.btn02_down && zivot > 0 && !_game.well_done_vybehlo && !_game.failed_vybehlo) {
            anim_huba.SetBool("otvor_hubu", true);
            if (!otvorenie_huby) zahraj_rev_rex();
            ready_to_eat = false;
            if (anim_huba_isplaying("huba_otvorena") || anim_huba_isplaying("huba_zatvorena")) {
                ready_to_eat = true;
            }
            otvorenie_huby = true;
            
        } else {
            anim_huba.SetBool("otvor_hubu", false);

            // The snap sound is skipped when a person is in reach, since that case plays bite
            // sounds instead.
            if (otvorenie_huby && do_huba.panko_na_zozratie == null && ready_to_eat) ps.zahraj_shot("jaws_clap");

            otvorenie_huby = false;
            
        }
        
        // Seconds the mouth has been held open; 0 otherwise.
        if (otvorenie_huby) { trvanie_otvorenia_huby += Time.deltaTime; } else { trvanie_otvorenia_huby = 0; }
    }

    [HideInInspector]
    public float trvanie_otvorenia_huby = 0;

    /// <summary>
    /// Checks the current state of layer 0 on the body Animator.
    /// </summary>
    public bool anim_isplaying(string str) {
        bool trukk = false;
        if (anim.GetCurrentAnimatorStateInfo(0).IsName(str)) trukk = true;
        return trukk;
    }
    /// <summary>
    /// Checks the state a transition is heading to on layer 0; false when no transition is running.
    /// </summary>
    bool anim_willbeplaying(string str) {
        bool trukk = false;
        if (anim.GetNextAnimatorStateInfo(0).IsName(str)) trukk = true;
        return trukk;
    }

    /// <summary>
    /// Current state of the head Animator, which plays the mouth animations.
    /// </summary>
    public bool anim_huba_isplaying(string str)
    {
        bool trukk = false;
        if (anim_huba.GetCurrentAnimatorStateInfo(0).IsName(str)) trukk = true;
        return trukk;
    }

    bool anim_huba_willbeplaying(string str)
    {
        bool trukk = false;
        if (anim_huba.GetNextAnimatorStateInfo(0).IsName(str)) trukk = true;
        return trukk;
    }

    /// <summary>
    /// Hit reaction: ignored once dead. It blinks at most once per 0.2 s and plays the hurt sound
    /// on every call.
    /// </summary>
    public void rex_bolest() {



        if (zivot <= 0) {
            return;
        }

        // Any pending reset is cancelled before a new 0.2 s timer is stored in idecko.
        if (!trpenie) {
            trpenie = true;
            _moje.blikni_spritemesh(trex_anim.gameObject);
            _moje.blikni(hips.gameObject, 1);
            LeanTween.cancel(idecko);
            idecko = LeanTween.delayedCall(0.2f, () => trpenie = false).id;
        }


        ps.zahraj_shot_nanovo("au_rex02");


    }
    /// <summary>
    /// Plays one of three roar clips chosen by _moje.random_range(1, 3); any other value plays
    /// nothing.
    /// </summary>
    void zahraj_rev_rex() {
        int random_cislo = _moje.random_range(1, 3);

        if (random_cislo == 1) ps.zahraj_shot("rev_rex01");
        if (random_cislo == 2) ps.zahraj_shot("rev_rex02");
        if (random_cislo == 3) ps.zahraj_shot("rev_rex03");
    }
    public void zahraj_maso() {
        int random_cislo = _moje.random_range(1, 3);

        if (random_cislo == 1) ps.zahraj_shot("maso01");
        if (random_cislo == 2) ps.zahraj_shot("maso02");
        if (random_cislo == 3) ps.zahraj_shot("maso03");
    }
    /// <summary>
    /// Uses nastav_panka_skript.zena of the person in reach, so panko_na_zozratie must be set.
    /// </summary>
    public void zahraj_rev_clovek() {
        bool je_zena = do_huba.panko_na_zozratie.GetComponent<nastav_panka_skript>().zena;

        if (!je_zena) {
            int random_cislo_muz = _moje.random_range(1, 5);

            if (random_cislo_muz == 1) ps.zahraj_shot("rev_muz01");
            if (random_cislo_muz == 2) ps.zahraj_shot("rev_muz02");
            if (random_cislo_muz == 3) ps.zahraj_shot("rev_muz03");
            if (random_cislo_muz == 4) ps.zahraj_shot("rev_muz04");
            if (random_cislo_muz == 5) ps.zahraj_shot("rev_muz05");
        }
        if (je_zena) {
            int random_cislo_zena = _moje.random_range(1, 2);

            if (random_cislo_zena == 1) ps.zahraj_shot("rev_zena01");
            if (random_cislo_zena == 2) ps.zahraj_shot("rev_zena02");
        }
    }

    /// <summary>
    /// While the phase is "sputany", forces the tied animation each frame and, once, relaxes the
    /// head IK and frees the body's rotation.
    /// </summary>
    public void nastav_dino_sputany() {

        if (dino_sputany_faza == "none") return;

        if (dino_sputany_faza == "sputany") {
            if (!anim_isplaying("dino_sputany")) anim.Play("dino_sputany");
            if (!dino_sputany_nastaveny) {
                dino_sputany_nastaveny = true;
                head_ikcc.weight = 0;
                head_ikcc.damping = 1;
                rb.constraints = RigidbodyConstraints2D.None;
            }
        }
    }
    /// <summary>
    /// Frees the tied dino on the level001 setup. It drops the dino with rotation frozen and turns
    /// it upright, loosens the crane objects found by path, shrinks the bite object after 2 s and
    /// destroys the rope.
    /// </summary>
    void vykonaj_odkusnutie_dina()
    {
        zradlo.parent.Find("iskra_silna").GetComponent<ParticleSystem>().Play();
        _moje.vytvor_objekt("crepiny_auto_maly_pocet", do_huba.predmet_na_kusnutie.transform.position);
        ps.zahraj_shot("metal_break");
        anim.Play("dino_falling");
        rb.constraints = RigidbodyConstraints2D.FreezeRotation;
        // A slope change in nastav_uhol_schody cancels this tween.
        LeanTween.rotateZ(gameObject, 0, 0.3f);


        GameObject.Find("objekty/zeriav/zeriav_stojka_lava").GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation;
        GameObject.Find("objekty/zeriav/zeriav_platforma").layer = LayerMask.NameToLayer("crepina");
        GameObject.Find("objekty/zeriav/zeriav_platforma/vyvazovatko").SetActive(false);

        GameObject bite = GameObject.Find("objekty/bite"); 
        LeanTween.scale(bite, Vector3.one * 0.1f, 0.5f).setDelay(2).setOnComplete(()=> { 
        bite.SetActive(false);
        }); 

        Destroy(GameObject.Find("objekty/zeriav/kusavka_lano"));


        //odstran prepojenie na dina
        Joint2D[] all_joints = GameObject.Find("objekty").GetComponentsInChildren<Joint2D>(false);
        // Every active joint under "objekty" whose connected body is named trex is destroyed,
        // cutting the dino loose.
        foreach (Joint2D child in all_joints)
            if (child.connectedBody != null && child.connectedBody.name == "trex") {
                Destroy(child);
            }

    }
}
