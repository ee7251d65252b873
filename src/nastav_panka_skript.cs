/*
 * Builds a 2D character from one prefab that holds every body, clothing and weapon variant as
 * child sprites, chosen by two-digit name suffixes. The look comes from the inspector or, when
 * automatika names a kind, from a fixed table that each new character of that kind cycles through.
 * Start calls nastav_panka, which runs nastav_premenne, nastav_hladiny, nastav_obrazky and
 * nastav_ruky in that order, because each later step reads the suffix strings, object references
 * or sorting orders the earlier ones set. Static counters shared by all instances give each
 * character its own sorting-order band and its table row. Objects whose name contains "zradlo" get
 * their own layer, have unmatched variants hidden rather than destroyed, and are deactivated once
 * set up.
 */
using UnityEngine;

public class nastav_panka_skript : MonoBehaviour {

	[TooltipAttribute("'' , 'clovek' , 'policajt', 'robos' ")]
    public string automatika = string.Empty;

    public bool povolit_onvalidate;
	/// <summary>
	/// Shared by every instance of the class. Each automatic character increments its counter
	/// before reading, so the first "clovek" uses row 1, not row 0; with 18 rows the counter runs
	/// 1..17 and then wraps to 0.
	/// </summary>
	public static int poradove_clovek = 0;
	public static int poradove_policajt = 0;
	public static int poradove_robos = 00;
    public bool neviditelny;
    /// <summary>
    /// When true in Awake, typ_zbran is replaced by zbran_po_odmrznuti, and nastav_ruky shows plain
    /// arms until odmrzni clears it.
    /// </summary>
    public bool zmrznuty;
    public bool samovrah;
	/// chaps
	[RangeAttribute(0,14)]
	public int typ_ciapka;
	/// hair
	[RangeAttribute(0,18)]
	public int typ_vlasy;
	/// body
	[RangeAttribute(0,40)]
	public int typ_kosela;
	/// legs
	[RangeAttribute(0,40)]
	public int typ_gate;
	/// foot
	[RangeAttribute(0,7)]
	public int typ_topanky;

	public AnimationClip prva_animacia;
	public bool statik;
	public bool neodpadnutelny; /// nic nespadne, rozhadzovanie, kukanie
	/// <summary>
	/// When true, nastav_ruky shows plain arms even if typ_zbran is above zero.
	/// </summary>
	[HideInInspector] public bool stratenec;

	/// <summary>
	/// Base sortingOrder from which every part is offset. Start sets it to poradove_cislo_panka *
	/// 200, so the first character gets -50 * 200 = -10000 and the next -9800; "zradlo" objects get
	/// -500 in nastav_hladiny.
	/// </summary>
	[HideInInspector] public int cislo_hladiny;

	/// <summary>
	/// Two-digit suffixes set by nastav_stringy, e.g. typ 3 becomes "03". They are used to build
	/// child paths and are compared with the last two characters of sprite names.
	/// </summary>
	[HideInInspector] public string typ_string;
	[HideInInspector] public string typ_vlasy_string;
	[HideInInspector] public string typ_kosela_string;
	[HideInInspector] public string typ_gate_string;
	[HideInInspector] public string typ_topanky_string;
	[HideInInspector] public string typ_ciapka_string;
    [HideInInspector] public string typ_zbran_string;
	/// <summary>
	/// Running offset for consecutive "doplnok" sprites in nastav_obrazky. It is reset to 1 at each
	/// other clothing sprite and keeps its value between calls.
	/// </summary>
	private int cislo_doplnku = 1;

	/// telom
	[HideInInspector] public GameObject hip;
	/// <summary>
	/// This and the other body-part fields hold the variant objects for the current typ, resolved
	/// in nastav_premenne and given sorting orders in nastav_hladiny.
	/// </summary>
	[HideInInspector] public GameObject torso;
	[HideInInspector] public GameObject head;
	[HideInInspector] public GameObject arm;
	[HideInInspector] public GameObject lowerarm;
	[HideInInspector] public GameObject hand;
	[HideInInspector] public GameObject arm2;
	[HideInInspector] public GameObject lowerarm2;
	[HideInInspector] public GameObject hand2;
	[HideInInspector] public GameObject leg;
	[HideInInspector] public GameObject lowerleg;
	[HideInInspector] public GameObject foot;
	[HideInInspector] public GameObject leg2;
	[HideInInspector] public GameObject lowerleg2;
	[HideInInspector] public GameObject foot2;
	/// <summary>
	/// Parent bones of the plain arms, switched on and off as a whole by nastav_ruky.
	/// </summary>
	private GameObject arm_bone;
	private GameObject arm2_bone;
    /// <summary>
    /// Arm parts inside the weapon child "zbranNN" picked by typ_zbran_string; they use the same
    /// sorting offsets as the plain arms.
    /// </summary>
    [HideInInspector] public GameObject w_arm;
    [HideInInspector] public GameObject w_lowerarm;
    [HideInInspector] public GameObject w_hand;
    [HideInInspector] public GameObject w_arm2;
    [HideInInspector] public GameObject w_lowerarm2;
    [HideInInspector] public GameObject w_hand2;
    private GameObject w_arm_bone;
    private GameObject w_arm2_bone;
    /// <summary>
    /// Kept as a Transform so that nastav_obrazky and prekresli_zbran can loop over its weapon
    /// children, which are named with a two-digit suffix.
    /// </summary>
    private Transform zbran;

	/// ragdoll
	private GameObject ragdoll;
	/// <summary>
	/// Ragdoll parts resolved for the same typ as the live body; nastav_hladiny copies the live
	/// sorting orders onto them.
	/// </summary>
	private GameObject hip_ragdoll;
	private GameObject torso_ragdoll;
	private GameObject head_ragdoll;
	private GameObject arm_ragdoll;
	private GameObject lowerarm_ragdoll;
	private GameObject hand_ragdoll;
	private GameObject arm2_ragdoll;
	private GameObject lowerarm2_ragdoll;
	private GameObject hand2_ragdoll; 
	private GameObject leg_ragdoll;
	private GameObject lowerleg_ragdoll;
	private GameObject foot_ragdoll;
	private GameObject leg2_ragdoll;
	private GameObject lowerleg2_ragdoll;
	private GameObject foot2_ragdoll;

	/// <summary>
	/// Set in nastav_premenne: true when typ is 5 or more.
	/// </summary>
	[HideInInspector] public bool zena;

	/// <summary>
	/// Static and starts true; the first Awake of any instance sets it false for all. While it is
	/// still true, nastav_obrazky leaves unmatched variants in place rather than destroying them.
	/// </summary>
	public static bool editor_mode = true;
	[HideInInspector] public bool neodhod_pri_odpadnuti;

	/// aktualizovat zivot, nova postava
	public float koef_vydrz = 1;

	/// premenne

	private bool hladina_prvykrat_nastavena;

	/// <summary>
	/// Copied into panko_controller.aktualna_hladina only the first time nastav_hladiny runs; after
	/// that every sprite takes the controller's current layer.
	/// </summary>
	public string pociatocna_hladina = "panko_vpredu";


	/// manualne
	[RangeAttribute(1,7)]
	public int typ = 1;
    /// <summary>
    /// Zero means no weapon, so nastav_ruky shows plain arms. nastav_stringy still turns 0 into
    /// "01", so the weapon paths resolve to the zbran01 child.
    /// </summary>
    [RangeAttribute(0, 8)]
    public int typ_zbran = 1;
    /// <summary>
    /// Given to typ_zbran in Awake for a frozen character and again in odmrzni.
    /// </summary>
    [TooltipAttribute("tato zbran sa ukaze po vystupeni z policajneho auta")]
    [RangeAttribute(0, 7)]
    public int zbran_po_odmrznuti = 1;

	public bool kukanie_na_rexa = true;

	public float vzd_aktivny = 7;
	public float vzd_aktivny_zozadu = 2;

	/// <summary>
	/// Each Start uses the current value and then increments it, so the sorting bands follow the
	/// order in which Start runs.
	/// </summary>
	public static int poradove_cislo_panka =  - 50; /// upozornit menu. pociatocne cislo som moral dat oveeela nizsie ako je nizke menu pre hracov

	/// automatika a generovanie
	[HideInInspector] private int[,] pole_robos = new int[6,6] {{1,7,1,10,05,1},{2,7,0,34,25,1},{3,0,0,34,29,1},{3,7,0,25,25,1},{4,8,0,00,28,1},{1,8,1,30,05,1} };
	/// <summary>
	/// Rows of all three tables hold {typ, typ_ciapka, typ_vlasy, typ_kosela, typ_gate,
	/// typ_topanky}, in the column order that nastav_automatiku reads.
	/// </summary>
	[HideInInspector] private int[,] pole_policajt = new int[18,6] {{1,0,1,6,6,3},{2,0,3,8,8,1},{3,0,0,23,23,3},{5,0,10,6,3,3},{4,0,16,26,26,1},{2,0,17,23,26,3},{6,0,14,23,8,1},{1,0,0,28,28,4},{3,0,1,6,6,3},{1,2,1,6,6,3},{2,11,3,8,8,1},{5,11,10,6,3,3},{3,2,0,23,23,3},{4,11,16,26,26,1},{2,2,17,23,26,3},{6,2,14,23,8,1},{1,11,0,28,28,4},{3,2,1,6,6,3}};
	[HideInInspector] private int[,] pole_clovek = new int[18,6] {{1,0,1,1,1,1},{2,0,2,2,3,3},{5,0,8,11,11,5},{3,0,4,3,26,3},{4,0,6,9,9,4},{6,0,9,12,13,6},{4,0,16,10,10,5},{1,0,18,21,22,1},{2,0,1,22,29,5},{7,0,11,13,31,6},{3,0,7,15,29,1},{1,0,3,16,11,5},{6,0,12,32,12,6},{2,0,6,27,27,4},{3,0,0,29,23,3},{1,0,0,30,30,5},{5,0,10,31,33,6},{7,0,15,22,11,6}};

	void Awake(){
		// Awake runs before any Start, so by the time nastav_obrazky runs in play, unmatched
		// variants are destroyed.
		editor_mode = false;

		if(transform.Find("lifebar") != null){
			// Duration 0 makes the lifebar transparent at once.
			LeanTween.alpha(gameObject.transform.Find("lifebar").gameObject,0,0);
		}

		if(zmrznuty == true){
            // Runs before Start builds the strings, so the weapon child chosen at setup is the one
            // the character gets after unfreezing, while nastav_ruky keeps it hidden.
            typ_zbran = zbran_po_odmrznuti;
		}
	}
	
	void Start () {
		// Counts each non-"zradlo" character that starts below the object named border_top; that
		// scene object must exist.
		if(gameObject.name.IndexOf("zradlo") == -1){
			if(gameObject.transform.position.y < GameObject.Find("border_top").transform.position.y){
				_game.to_eat += 1;
			}
		}
		povolit_onvalidate = false;
		// Must be set before nastav_panka, because nastav_hladiny and nastav_obrazky offset every
		// part from it.
		cislo_hladiny = poradove_cislo_panka * 200;
		nastav_panka(true);
		// The ragdoll reference exists only after nastav_premenne has run inside nastav_panka.
		ragdoll.SetActive(false);
		poradove_cislo_panka += 1;
	}

	public void nastav_panka(bool vratane_neaktivnych){
		// Unity's overloaded == is true for a destroyed component, so a call on a destroyed
		// character does nothing.
		if(this == null){
			return;
		}
		// The order matters: the hair and clothing orders in nastav_obrazky are built on the part
		// orders that nastav_hladiny has already set.
		nastav_premenne();
		nastav_hladiny(vratane_neaktivnych);
		nastav_obrazky();
		nastav_ruky();

		// A "zradlo" object is fully configured first and only then deactivated.
		if(gameObject.name.IndexOf("zradlo") > -1){
			gameObject.SetActive(false);
		}
	}

	void nastav_automatiku(){
        if (automatika == "clovek"){

			// Increment, then wrap once past the last row index, then read the row. With 18 rows
			// the counter goes 17 to 18 and becomes 0.
			poradove_clovek += 1;
			if(poradove_clovek > pole_clovek.GetLength(0) - 1){
				poradove_clovek = 0;
			}	

			typ = pole_clovek[poradove_clovek,0];
			typ_ciapka = pole_clovek[poradove_clovek,1];
			typ_vlasy = pole_clovek[poradove_clovek,2];
			typ_kosela = pole_clovek[poradove_clovek,3];
			typ_gate = pole_clovek[poradove_clovek,4];
			typ_topanky = pole_clovek[poradove_clovek,5];

		}

        // Same cycle as for "clovek", using its own counter and table.
        if (automatika == "policajt"){

			poradove_policajt += 1;
			if(poradove_policajt > pole_policajt.GetLength(0) - 1){
				poradove_policajt = 0;
			}	

			typ = pole_policajt[poradove_policajt,0];
			typ_ciapka = pole_policajt[poradove_policajt,1];
			typ_vlasy = pole_policajt[poradove_policajt,2];
			typ_kosela = pole_policajt[poradove_policajt,3];
			typ_gate = pole_policajt[poradove_policajt,4];
			typ_topanky = pole_policajt[poradove_policajt,5];
		}

        // The robos table has 6 rows, so its counter cycles 1..5 and then 0.
        if (automatika == "robos"){

			poradove_robos += 1;
			if(poradove_robos > pole_robos.GetLength(0) - 1){
				poradove_robos = 0;
			}	

			typ = pole_robos[poradove_robos,0];
			typ_ciapka = pole_robos[poradove_robos,1];
			typ_vlasy = pole_robos[poradove_robos,2];
			typ_kosela = pole_robos[poradove_robos,3];
			typ_gate = pole_robos[poradove_robos,4];
			typ_topanky = pole_robos[poradove_robos,5];
		}

		/// hra je spustena
		if(Application.isPlaying){
            // Outside play mode automatika is not changed, so each call advances the counter
            // again.
            automatika = "hra je spustena";
        }
	}

    /// uchovanie stringov
    public void nastav_stringy(){
        // The "00" format pads to two digits, e.g. 7 becomes "07", which matches the naming of the
        // variant children.
        typ_string = typ.ToString("00");
        typ_vlasy_string = typ_vlasy.ToString("00");
        typ_kosela_string = typ_kosela.ToString("00");
        typ_gate_string = typ_gate.ToString("00");
        typ_topanky_string = typ_topanky.ToString("00");
        typ_ciapka_string = typ_ciapka.ToString("00");
        typ_zbran_string = typ_zbran.ToString("00");
        // typ_zbran itself stays 0, so nastav_ruky still shows plain arms even though the paths
        // point at zbran01.
        if(typ_zbran_string == "00"){
            typ_zbran_string = "01";
        }
    }

	/// pociatocne nastavenie
	public void nastav_premenne(){

		nastav_automatiku();
		nastav_stringy();

		/// zena
		if(typ >= 5){
			zena = true;
		} else {
			zena = false;
		}

		/// telom

		hip = transform.Find("bones/hip_bone/hip_pref/hip" + typ_string).gameObject;
		torso = transform.Find("bones/hip_bone/torso_bone/torso_pref/torso" + typ_string).gameObject;
		head = transform.Find("bones/hip_bone/torso_bone/head_bone/head_pref/head" + typ_string).gameObject;
		arm = transform.Find("bones/hip_bone/torso_bone/arm_bone/arm_pref/arm" + typ_string).gameObject;
		lowerarm = transform.Find("bones/hip_bone/torso_bone/arm_bone/lowerarm_bone/lowerarm_pref/lowerarm" + typ_string).gameObject;
		hand = transform.Find("bones/hip_bone/torso_bone/arm_bone/lowerarm_bone/hand_bone/hand_pref/hand" + typ_string).gameObject;
		arm2 = transform.Find("bones/hip_bone/torso_bone/arm2_bone/arm_pref/arm" + typ_string).gameObject;
		lowerarm2 = transform.Find("bones/hip_bone/torso_bone/arm2_bone/lowerarm2_bone/lowerarm_pref/lowerarm" + typ_string).gameObject;
		hand2 = transform.Find("bones/hip_bone/torso_bone/arm2_bone/lowerarm2_bone/hand2_bone/hand_pref/hand" + typ_string).gameObject;
        // The weapon arms come from the child "zbran" + typ_zbran_string, e.g. "zbran03" for
        // weapon 3.
        w_arm = transform.Find("bones/hip_bone/torso_bone/zbran/zbran" + typ_zbran_string + "/w_arm_bone/arm_pref/arm" + typ_string).gameObject;
        w_lowerarm = transform.Find("bones/hip_bone/torso_bone/zbran/zbran" + typ_zbran_string + "/w_arm_bone/w_lowerarm_bone/lowerarm_pref/lowerarm" + typ_string).gameObject;
        w_hand = transform.Find("bones/hip_bone/torso_bone/zbran/zbran" + typ_zbran_string + "/w_arm_bone/w_lowerarm_bone/w_hand_bone/hand_pref/hand" + typ_string).gameObject;
        w_arm2 = transform.Find("bones/hip_bone/torso_bone/zbran/zbran" + typ_zbran_string + "/w_arm2_bone/arm_pref/arm" + typ_string).gameObject;
        w_lowerarm2 = transform.Find("bones/hip_bone/torso_bone/zbran/zbran" + typ_zbran_string + "/w_arm2_bone/w_lowerarm2_bone/lowerarm_pref/lowerarm" + typ_string).gameObject;
        w_hand2 = transform.Find("bones/hip_bone/torso_bone/zbran/zbran" + typ_zbran_string + "/w_arm2_bone/w_lowerarm2_bone/w_hand2_bone/hand_pref/hand" + typ_string).gameObject; 
		leg = transform.Find("bones/hip_bone/leg_bone/leg_pref/leg" + typ_string).gameObject;
		lowerleg = transform.Find("bones/hip_bone/leg_bone/lowerleg_bone/lowerleg_pref/lowerleg" + typ_string).gameObject;
		foot = transform.Find("bones/hip_bone/leg_bone/lowerleg_bone/foot_bone/foot_pref/foot" + typ_string).gameObject;
		leg2 = transform.Find("bones/hip_bone/leg2_bone/leg_pref/leg" + typ_string).gameObject;
		lowerleg2 = transform.Find("bones/hip_bone/leg2_bone/lowerleg2_bone/lowerleg_pref/lowerleg" + typ_string).gameObject;
		foot2 = transform.Find("bones/hip_bone/leg2_bone/lowerleg2_bone/foot2_bone/foot_pref/foot" + typ_string).gameObject;

		arm_bone = transform.Find("bones/hip_bone/torso_bone/arm_bone").gameObject;
		arm2_bone = transform.Find("bones/hip_bone/torso_bone/arm2_bone").gameObject;
        w_arm_bone = transform.Find("bones/hip_bone/torso_bone/zbran/zbran"+typ_zbran_string+"/w_arm_bone").gameObject;
        w_arm2_bone = transform.Find("bones/hip_bone/torso_bone/zbran/zbran" + typ_zbran_string +"/w_arm2_bone").gameObject;
		zbran = transform.Find("bones/hip_bone/torso_bone/zbran");

		// The ragdoll parts are looked up under this root rather than under the bones hierarchy.
		ragdoll = transform.Find("ragdoll").gameObject;

		hip_ragdoll = ragdoll.transform.Find("hip_ragdoll/hip_pref/hip" + typ_string).gameObject;
		torso_ragdoll = ragdoll.transform.Find("torso_ragdoll/torso_pref/torso" + typ_string).gameObject;
		head_ragdoll = ragdoll.transform.Find("head_ragdoll/head_pref/head" + typ_string).gameObject;
		arm_ragdoll = ragdoll.transform.Find("arm_ragdoll/arm_pref/arm" + typ_string).gameObject;
		lowerarm_ragdoll = ragdoll.transform.Find("lowerarm_ragdoll/lowerarm_pref/lowerarm" + typ_string).gameObject;
		hand_ragdoll = ragdoll.transform.Find("hand_ragdoll/hand_pref/hand" + typ_string).gameObject;
		arm2_ragdoll = ragdoll.transform.Find("arm2_ragdoll/arm_pref/arm" + typ_string).gameObject;
		lowerarm2_ragdoll = ragdoll.transform.Find("lowerarm2_ragdoll/lowerarm_pref/lowerarm" + typ_string).gameObject;
		hand2_ragdoll = ragdoll.transform.Find("hand2_ragdoll/hand_pref/hand" + typ_string).gameObject;
		leg_ragdoll = ragdoll.transform.Find("leg_ragdoll/leg_pref/leg" + typ_string).gameObject;
		lowerleg_ragdoll = ragdoll.transform.Find("lowerleg_ragdoll/lowerleg_pref/lowerleg" + typ_string).gameObject;
		foot_ragdoll = ragdoll.transform.Find("foot_ragdoll/foot_pref/foot" + typ_string).gameObject;
		leg2_ragdoll = ragdoll.transform.Find("leg2_ragdoll/leg_pref/leg" + typ_string).gameObject;
		lowerleg2_ragdoll = ragdoll.transform.Find("lowerleg2_ragdoll/lowerleg_pref/lowerleg" + typ_string).gameObject;
		foot2_ragdoll = ragdoll.transform.Find("foot2_ragdoll/foot_pref/foot" + typ_string).gameObject;
	}

	/// nastavenie hladin
	public void nastav_hladiny(bool vratane_neaktivnych = false){
		
		/// iba prvykrat
		if(hladina_prvykrat_nastavena == false){
			// Later calls keep whatever layer the controller holds now.
			hladina_prvykrat_nastavena = true;
			if(GetComponent<panko_controller>() != null){
				GetComponent<panko_controller>().aktualna_hladina = pociatocna_hladina;
			}
		}

		// "zradlo" objects use the "zradlo" layer and base order -500, which replaces the value
		// Start assigned.
		if(gameObject.name.IndexOf("zradlo") > -1){
            foreach (SpriteRenderer _rend in GetComponentsInChildren<SpriteRenderer>(vratane_neaktivnych)){
				_rend.sortingLayerName = "zradlo";
			}
			cislo_hladiny = -500;
		} else {
            foreach (SpriteRenderer _rend in GetComponentsInChildren<SpriteRenderer>(vratane_neaktivnych)){
				// Every other character needs a panko_controller, since its current layer is read
				// here for each sprite.
				_rend.sortingLayerName = GetComponent<panko_controller>().aktualna_hladina;
			}
		}


		/// 50 je veelkost 1 casti tela
		hip.GetComponent<SpriteRenderer>().sortingOrder = cislo_hladiny + 0;
		// Offsets from the base give the stacking order. With base -10000: head -9990 is above hip
		// -10000, which is above torso -10010. The front arm chain is at -9950..-9930 on top, the
		// back arm at -10080..-10100 behind, front leg -10040..-10045, back leg -10060..-10075.
		torso.GetComponent<SpriteRenderer>().sortingOrder = cislo_hladiny - 10 ;
		head.GetComponent<SpriteRenderer>().sortingOrder = cislo_hladiny + 10;
		arm.GetComponent<SpriteRenderer>().sortingOrder = cislo_hladiny + 50;
		lowerarm.GetComponent<SpriteRenderer>().sortingOrder = cislo_hladiny + 60;
		hand.GetComponent<SpriteRenderer>().sortingOrder = cislo_hladiny + 70;
		arm2.GetComponent<SpriteRenderer>().sortingOrder = cislo_hladiny - 80;
		lowerarm2.GetComponent<SpriteRenderer>().sortingOrder = cislo_hladiny - 90;
		hand2.GetComponent<SpriteRenderer>().sortingOrder = cislo_hladiny - 100;
        w_arm.GetComponent<SpriteRenderer>().sortingOrder = cislo_hladiny + 50;
        w_lowerarm.GetComponent<SpriteRenderer>().sortingOrder = cislo_hladiny + 60;
        w_hand.GetComponent<SpriteRenderer>().sortingOrder = cislo_hladiny + 70;
        w_arm2.GetComponent<SpriteRenderer>().sortingOrder = cislo_hladiny - 80;
        w_lowerarm2.GetComponent<SpriteRenderer>().sortingOrder = cislo_hladiny - 90;
        w_hand2.GetComponent<SpriteRenderer>().sortingOrder = cislo_hladiny - 100;
		leg.GetComponent<SpriteRenderer>().sortingOrder = cislo_hladiny - 40;
		lowerleg.GetComponent<SpriteRenderer>().sortingOrder = cislo_hladiny - 30;
		foot.GetComponent<SpriteRenderer>().sortingOrder = cislo_hladiny - 20 - 25;
		leg2.GetComponent<SpriteRenderer>().sortingOrder = cislo_hladiny - 70;
		lowerleg2.GetComponent<SpriteRenderer>().sortingOrder = cislo_hladiny - 60;
		foot2.GetComponent<SpriteRenderer>().sortingOrder = cislo_hladiny - 50 - 25;

		// Ragdoll copies and the lifebar are handled only for non-"zradlo" objects.
		if(gameObject.name.IndexOf("zradlo") == -1){
			hip_ragdoll.GetComponent<SpriteRenderer>().sortingOrder = hip.GetComponent<SpriteRenderer>().sortingOrder;
			torso_ragdoll.GetComponent<SpriteRenderer>().sortingOrder = torso.GetComponent<SpriteRenderer>().sortingOrder;
			head_ragdoll.GetComponent<SpriteRenderer>().sortingOrder = head.GetComponent<SpriteRenderer>().sortingOrder;
			arm_ragdoll.GetComponent<SpriteRenderer>().sortingOrder = arm.GetComponent<SpriteRenderer>().sortingOrder;
			lowerarm_ragdoll.GetComponent<SpriteRenderer>().sortingOrder = lowerarm.GetComponent<SpriteRenderer>().sortingOrder;
			hand_ragdoll.GetComponent<SpriteRenderer>().sortingOrder = hand.GetComponent<SpriteRenderer>().sortingOrder;
			arm2_ragdoll.GetComponent<SpriteRenderer>().sortingOrder = arm2.GetComponent<SpriteRenderer>().sortingOrder;
			lowerarm2_ragdoll.GetComponent<SpriteRenderer>().sortingOrder = lowerarm2.GetComponent<SpriteRenderer>().sortingOrder;
			hand2_ragdoll.GetComponent<SpriteRenderer>().sortingOrder = hand2.GetComponent<SpriteRenderer>().sortingOrder;
			leg_ragdoll.GetComponent<SpriteRenderer>().sortingOrder = leg.GetComponent<SpriteRenderer>().sortingOrder;
			lowerleg_ragdoll.GetComponent<SpriteRenderer>().sortingOrder = lowerleg.GetComponent<SpriteRenderer>().sortingOrder;
			foot_ragdoll.GetComponent<SpriteRenderer>().sortingOrder = foot.GetComponent<SpriteRenderer>().sortingOrder;
			leg2_ragdoll.GetComponent<SpriteRenderer>().sortingOrder = leg2.GetComponent<SpriteRenderer>().sortingOrder;
			lowerleg2_ragdoll.GetComponent<SpriteRenderer>().sortingOrder = lowerleg2.GetComponent<SpriteRenderer>().sortingOrder;
			foot2_ragdoll.GetComponent<SpriteRenderer>().sortingOrder = foot2.GetComponent<SpriteRenderer>().sortingOrder;
		
			/// lifebar
			transform.Find("lifebar").GetComponent<SpriteRenderer>().sortingLayerName = "canvas";
			// The lifebar stacks downward from the base: frame at the base, sipka -5, zaklad -10,
			// maska -20, podklad -30, all on the "canvas" layer.
			transform.Find("lifebar").GetComponent<SpriteRenderer>().sortingOrder = cislo_hladiny;
			transform.Find("lifebar/bar_zaklad").GetComponent<SpriteRenderer>().sortingLayerName = "canvas";
			transform.Find("lifebar/bar_zaklad").GetComponent<SpriteRenderer>().sortingOrder = cislo_hladiny - 10;
			transform.Find("lifebar/bar_maska").GetComponent<SpriteRenderer>().sortingLayerName = "canvas";
			transform.Find("lifebar/bar_maska").GetComponent<SpriteRenderer>().sortingOrder = cislo_hladiny - 20;
			transform.Find("lifebar/bar_podklad").GetComponent<SpriteRenderer>().sortingLayerName = "canvas";
			transform.Find("lifebar/bar_podklad").GetComponent<SpriteRenderer>().sortingOrder = cislo_hladiny - 30;
            transform.Find("lifebar/sipka_lifebar/sipka02").GetComponent<SpriteRenderer>().sortingLayerName = "canvas";
            transform.Find("lifebar/sipka_lifebar/sipka02").GetComponent<SpriteRenderer>().sortingOrder = cislo_hladiny - 5;
		}
	}

	/// ak mam zbran, tak ukazat bez ruk
    public void nastav_ruky()
    {
        // Resolved again because typ_zbran_string may have changed since nastav_premenne, as it
        // does in odmrzni.
        w_arm_bone = transform.Find("bones/hip_bone/torso_bone/zbran/zbran" + typ_zbran_string + "/w_arm_bone").gameObject;
        w_arm2_bone = transform.Find("bones/hip_bone/torso_bone/zbran/zbran" + typ_zbran_string + "/w_arm2_bone").gameObject;
        if(typ_zbran > 0){
            arm_bone.SetActive(false);
            arm2_bone.SetActive(false);
            w_arm_bone.SetActive(true);
            w_arm2_bone.SetActive(true);
        }
        // Runs after the first check, so it wins: plain arms show whenever there is no weapon or
        // the character is lost or frozen.
        if (typ_zbran == 0 || stratenec == true || zmrznuty == true) {
            arm_bone.SetActive(true);
            arm2_bone.SetActive(true);
            w_arm_bone.SetActive(false);
            w_arm2_bone.SetActive(false);
        }
	}

	/// nastavenie obrazkov
	public void nastav_obrazky(){

		// Includes inactive renderers. Destroy is deferred to the end of the frame, so removing
		// objects while looping over this array is allowed.
		foreach (SpriteRenderer _rend in GetComponentsInChildren<SpriteRenderer>(true)){ 

			if(_rend.tag == "ud"){
				// Every tagged sprite's name must end in two digits; a name shorter than two
				// characters would make Substring throw.
				string typ_s = _rend.name.Substring(_rend.name.Length -2);
				if(typ_s == typ_string){
					_rend.gameObject.SetActive(true);
				} else {
					if(gameObject.name.IndexOf("zradlo") > -1){
						_rend.gameObject.SetActive(false);
					} else {
						if(editor_mode == false){
							Destroy(_rend.gameObject);	
						}
					}
				}
			}

			if(_rend.tag == "vlasy"){
				string typ_s = _rend.name.Substring(_rend.name.Length -2);
                if (typ_s == typ_vlasy_string)
                {
					_rend.gameObject.SetActive(true);
					/// ak nie som v 3d panku tak ma skuskova postava prednost
					if(gameObject.name.IndexOf("zradlo") == -1){
                        // Base + 12 places the chosen hair just above the head at base + 10.
                        _rend.sortingOrder = cislo_hladiny + 12; /// 12 pred dalsimi vlasmi 
					}
                } else
                {
					if(gameObject.name.IndexOf("zradlo") > -1){
						_rend.gameObject.SetActive(false);
					} else {
						if(editor_mode == false){
							Destroy(_rend.gameObject);	
						}
					}
				}
			}

			if(_rend.tag == "oblecenie"){

				// "lowerarm" contains "arm" and "lowerleg" contains "leg", so those sprites follow
				// the shirt and pants choice.
				if(_rend.name.IndexOf("torso") > -1 || _rend.name.IndexOf("arm") > -1 || _rend.name.IndexOf("hand") > -1){
					string typ_s = _rend.name.Substring(_rend.name.Length -2);
					if(typ_s == typ_kosela_string){
						_rend.gameObject.SetActive(true);
					} else {
						if(gameObject.name.IndexOf("zradlo") > -1){
							_rend.gameObject.SetActive(false);
						} else {
							if(editor_mode == false){
								Destroy(_rend.gameObject);	
							}
						}
					}
				}

				if(_rend.name.IndexOf("leg") > -1 || _rend.name.IndexOf("hip") > -1){
					string typ_s = _rend.name.Substring(_rend.name.Length -2);
					if(typ_s == typ_gate_string){
						_rend.gameObject.SetActive(true);
					} else {
						if(gameObject.name.IndexOf("zradlo") > -1){
							_rend.gameObject.SetActive(false);
						} else {
							if(editor_mode == false){
								Destroy(_rend.gameObject);	
							}
						}
					}
				}

				if(_rend.name.IndexOf("foot") > -1){
					string typ_s = _rend.name.Substring(_rend.name.Length -2);
					if(typ_s == typ_topanky_string){
						_rend.gameObject.SetActive(true);
					} else {
						if(gameObject.name.IndexOf("zradlo") > -1){
							_rend.gameObject.SetActive(false);
						} else {
							if(editor_mode == false){
								Destroy(_rend.gameObject);	
							}
						}
					}
				}	

				if(_rend.name.IndexOf("head") > -1){
					string typ_s = _rend.name.Substring(_rend.name.Length -2);
					if(typ_s == typ_ciapka_string){
						_rend.gameObject.SetActive(true);
					} else {
						if(gameObject.name.IndexOf("zradlo") > -1){
							_rend.gameObject.SetActive(false);
						} else {
							if(editor_mode == false){
								Destroy(_rend.gameObject);	
							}
						}
					}
				}


				/// spravna hladina doplnky
				if(gameObject.name.IndexOf("zradlo") == -1){

					// An accessory sits just above its parent sprite plus the running counter,
					// e.g. parent 50 gives 51, then 52 for the next one.
					if(_rend.name.IndexOf("doplnok") > -1){
						/// zadlol som sa v tom
						/// 1? kosela 2kalhoty	3 topanky 4 vesta nad kosela 5 totak neni urcene zretelne
						_rend.sortingOrder = _rend.transform.parent.GetComponent<SpriteRenderer>().sortingOrder + cislo_doplnku;
						cislo_doplnku += 1;
					} else {
						/// return a na moje telo - atributy vlasy a ostatne?
						string parent_name = _rend.name.Substring(2,_rend.name.Length - 4) + typ_string;
						_rend.sortingOrder = _rend.transform.parent.Find(parent_name).GetComponent<SpriteRenderer>().sortingOrder + 44;
						cislo_doplnku = 1;
					}

				}

            }

			// Activates only the weapon child whose suffix matches and puts its gun sprite at base
			// + 47, just below the front arm at + 50.
			if(gameObject.name.IndexOf("zradlo") == -1){
                foreach(Transform zbran2 in zbran){
                string zbran_s = zbran2.name.Substring(zbran2.name.Length - 2);
                if (zbran_s == typ_zbran_string)
                {
                    zbran2.gameObject.SetActive(true);
                    zbran2.transform.Find("w_arm_bone/w_lowerarm_bone/w_hand_bone/puska")
                    .GetComponent<SpriteRenderer>().sortingOrder = cislo_hladiny + 47;
                }
                else
                {
                    zbran2.gameObject.SetActive(false);
                }
                }
			}
		}
	}

	/// pri pocuti specialnej udalosti - zmeni zbran
    public void prekresli_zbran(){
        // Call after typ_zbran_string changes; nastav_stringy must run first. This method does not
        // switch the arms, which is done by nastav_ruky.
        foreach (Transform zbran2 in zbran)
        {
            string zbran_s = zbran2.name.Substring(zbran2.name.Length - 2);
            if (zbran_s == typ_zbran_string)
            {
                zbran2.gameObject.SetActive(true);
                zbran2.transform.Find("w_arm_bone/w_lowerarm_bone/w_hand_bone/puska")
                .GetComponent<SpriteRenderer>().sortingOrder = cislo_hladiny + 47;
            }
            else
            {
                zbran2.gameObject.SetActive(false);
            }
        }

    }

	/// odmrazenie
	public void odmrzni(){
		zmrznuty = false;
        // For a character frozen since Awake, typ_zbran already equals this value, so the weapon
        // child chosen at setup still matches.
        typ_zbran = zbran_po_odmrznuti;
        // Strings must be refreshed before nastav_ruky, which builds its weapon paths from them.
        nastav_stringy();
        nastav_ruky();
		// Physics and the controller are switched on only after the arms are set.
		GetComponent<Rigidbody2D>().simulated = true;
		GetComponent<panko_controller>().enabled = true;
	}
}
