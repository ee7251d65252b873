/*
 * Static helpers shared across the game: a seeded random integer, reading a level number from the
 * scene name, an on-screen test for an orthographic camera, brief flash effects, decals spawned
 * onto a sprite, sorting-layer and mask changes, spawning copies of template objects, and camera
 * shake. The only mutable shared state is seedko, which random_range reseeds from and advances on
 * every call, so each spawn helper that rolls a random value moves the sequence on. Spawn helpers
 * load prefabs from Resources or clone children of the "zdroje" object and rely on the parent
 * having a SpriteRenderer.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using Anima2D;

//tento kod obsahuje mnoho roznych funkcii
//tychto sekcie
//texty a UI
//tweeny
//variacie
//krve
//skrabance
//hladiny
//zvieratka moje
// masky
//crepiny


public class _moje{

    //----------------------------------------

    public static int seedko = 0;
    public static GameObject infopanel = null;



    //----------------------------------------
    //TEXT A UI

    public static void tween_alpha_tmpro(GameObject go, float to_alpha, float time ){

		// f holds the current colour, and t is the same RGB with only the alpha replaced, so the
		// tween fades without shifting hue.
		Color f;
		Color t;
        //iba text
        if (go.GetComponent<TMPro.TextMeshProUGUI>() != null)
        {
            // A TextMeshProUGUI is preferred; any object without one is treated as a world-space
            // TextMeshPro, and if that is missing too, reading .color fails.
            f = go.GetComponent<TMPro.TextMeshProUGUI>().color;
            t = new Color(f.r, f.g, f.b, to_alpha);
            // The tween is bound to go, so cancelling LeanTween on go stops this fade as well.
            LeanTween.value(go, f, t, time).setOnUpdate((Color val) =>
            {
                go.GetComponent<TMPro.TextMeshProUGUI>().color = val;
            });
        }
        else
        {
            f = go.GetComponent<TMPro.TextMeshPro>().color;
            t = new Color(f.r, f.g, f.b, to_alpha);
            LeanTween.value(go, f, t, time).setOnUpdate((Color val) =>
            {
                go.GetComponent<TMPro.TextMeshPro>().color = val;
            });
        }
	}
	
	



    //-------------------------------------------------------------------------
    //variacie

    public static int random_range(int od_vratane, int do_vratane){
		// Reseeds Unity's global Random from seedko on every call, so the results repeat
		// identically after seedko is reset, and any other caller of Random is reseeded too.
		Random.InitState (seedko);
		seedko = seedko + 123;
		// The integer overload of Random.Range excludes its upper bound, hence +1;
		// random_range(0,360) can return 0 through 360.
		int i = Random.Range (od_vratane, do_vratane+1);
        i = Mathf.FloorToInt(i);
		return i;
	}

	public static int levelka_podla_sceny (){
		int lvl = 0;
		string nazov_scenky = SceneManager.GetActiveScene().name;
		// Only names beginning with "level" count; the three characters after it are parsed, e.g.
		// "level012" gives 12. A shorter name or non-digits there makes Substring or int.Parse
		// throw, and any other name gives 0.
		if (nazov_scenky.IndexOf ("level") == 0) {
			lvl = int.Parse (nazov_scenky.Substring (5, 3));
		}
		return lvl;
	}

	


	//toto sa pouziva na deteciu toho, ci je target on screen
	public static bool on_screen (Transform target, float offset){

		// Assumes an orthographic main camera: the visible height is twice orthographicSize and
		// the width is derived from the aspect ratio.
		float screenHeight = 2 * Camera.main.orthographicSize;
		float screenWidth = screenHeight * Camera.main.aspect;

		float team_x = Camera.main.transform.position.x;
		float team_y = Camera.main.transform.position.y;

		float box_right = team_x + screenWidth*0.5f;
		float box_left = team_x - screenWidth*0.5f;

		float box_up = team_y + screenHeight*0.5f;
		float box_down = team_y - screenHeight*0.5f;

		// A positive offset widens the box on all four sides. Example: orthographicSize 5 and
		// aspect 2 at x=0 give edges at ±10; a target at x=10.5 with offset 1 has dist_right 0.5,
		// so it counts as on screen.
		float dist_right = box_right - target.position.x + offset;
		float dist_left = target.position.x - box_left + offset;
		float dist_up = box_up - target.position.y + offset;
		float dist_down = target.position.y - box_down + offset;

		// The comparisons are strict, so with offset 0 a target exactly on an edge is reported as
		// off screen.
		bool onScreen = dist_right > 0 && dist_left > 0 && dist_up > 0 && dist_down > 0 ? true : false;

		return onScreen;
	}



	//blikanie
	public static void blikni (GameObject go, int typ_bliku){

		// Only brightness affects the result; type 2 brightens to 0.85, and every other type uses
		// 0.5.
		float sila=0.3f;
		float cas=0f;
		float brightness = 0.5f;

		if (typ_bliku==2){
			sila=1.2f;
			cas=0.3f;
			brightness = 0.85f;
		}

		float brightness_end = 0f;


		SpriteRenderer[] childSprites = go.GetComponentsInChildren<SpriteRenderer>(false);



		// Only active child sprites are visited. Sprites whose material name contains one of the
		// listed words, or that sit on the "neviditelna_hladina" layer, are left untouched.
		foreach (SpriteRenderer sr in childSprites) {
			//vynechane sprites
			if (	
				sr.material.name.IndexOf ("cierne_pozadie") == -1 && 
				sr.material.name.IndexOf ("Surface") == -1 && 
				sr.material.name.IndexOf ("Splatter") == -1 && 
				sr.material.name.IndexOf ("mask") == -1 &&
				sr.material.name.IndexOf ("addative") == -1 && 
				sr.gameObject.layer != LayerMask.NameToLayer ("neviditelna_hladina") 
			) {

				_2dxFX_ColorRGB fx;
				// The colour effect is added the first time and reused afterwards, so repeated
				// flashes do not stack components.
				if (sr.GetComponent<_2dxFX_ColorRGB> () == null) {
					fx = sr.gameObject.AddComponent (typeof(_2dxFX_ColorRGB)) as _2dxFX_ColorRGB;
				} else {
					fx = sr.GetComponent<_2dxFX_ColorRGB> ();
				}



				fx.enabled = true;
				fx._ColorR = brightness;
				fx._ColorG = brightness;
				fx._ColorB = brightness;

				// After 0.2 s the channels are zeroed and the effect is disabled; a second flash
				// within that window is ended by the first one's callback.
				LeanTween.delayedCall (0.2f, () => {
					fx._ColorR = brightness_end;
					fx._ColorG = brightness_end;
					fx._ColorB = brightness_end;
					fx.enabled = false;
				});

			}
		
		}

	}

	/// <summary>
	/// Same flash as blikni for Anima2D sprite meshes, with a fixed brightness of 0.5 and no
	/// material or layer filtering.
	/// </summary>
	public static void blikni_spritemesh (GameObject go){


		SpriteMeshInstance[] childSprites = go.GetComponentsInChildren<SpriteMeshInstance>(false);
		foreach (SpriteMeshInstance sr in childSprites) {

			_2dxFX_ColorRGB fx;
			if (sr.GetComponent<_2dxFX_ColorRGB> () == null) {
				fx = sr.gameObject.AddComponent (typeof(_2dxFX_ColorRGB)) as _2dxFX_ColorRGB;
			} else {
				fx = sr.GetComponent<_2dxFX_ColorRGB> ();
			}

			fx.enabled = true;
			fx._ColorR = 0.5f;
			fx._ColorG = 0.5f;
			fx._ColorB = 0.5f;

			LeanTween.delayedCall (0.2f, () => {
				fx._ColorR = 0f;
				fx._ColorG = 0f;
				fx._ColorB = 0f;
				fx.enabled = false;
			});

		}
	}




	//-------------------------------------------------------------------------
	//krvavnicky


	public static void krvavnicka (Transform rodic){

		
		//na textury co nie su materialy
		if (rodic.GetComponent<Renderer>().material.name.IndexOf("Sprites")==0){

			// Runs only when the parent's material name starts with "Sprites". The decal is
			// parented at the parent's local origin, drawn one sorting order above it, and given a
			// random alpha of 0.60–1.00 and scale of 2.00–2.50 through zero-duration tweens, e.g.
			// a roll of 225 gives scale 2.25.
			GameObject krvavnicka = Object.Instantiate(Resources.Load("krvavnicka01", typeof(GameObject)), rodic )as GameObject;
			krvavnicka.transform.localPosition = Vector3.zero	;
			krvavnicka.GetComponent<SpriteRenderer>().sortingLayerName = krvavnicka.transform.parent.GetComponent<SpriteRenderer>().sortingLayerName;
			krvavnicka.GetComponent<SpriteRenderer>().sortingOrder = krvavnicka.transform.parent.GetComponent<SpriteRenderer>().sortingOrder + 1;
			LeanTween.alpha(krvavnicka, random_range(60,100)/100f,0);
			LeanTween.scale(krvavnicka, Vector2.one * random_range(200,250)/100f,0);

		}

	}


	//-------------------------------------------------------------------------
	//opekacky

	public static void opekacka (Transform rodic){

		
		//na textury co nie su materialy
		if (rodic.GetComponent<Renderer>().material.name.IndexOf("Sprites")==0){

			// Same as krvavnicka with another prefab: alpha 0.60–0.90 and scale 3.00–4.50.
			GameObject opekacka = Object.Instantiate(Resources.Load("opekacka01", typeof(GameObject)), rodic )as GameObject;
			opekacka.transform.localPosition = Vector3.zero	;
            opekacka.GetComponent<SpriteRenderer>().sortingLayerName = opekacka.transform.parent.GetComponent<SpriteRenderer>().sortingLayerName;
			opekacka.GetComponent<SpriteRenderer>().sortingOrder = opekacka.transform.parent.GetComponent<SpriteRenderer>().sortingOrder + 1;
			LeanTween.alpha(opekacka, random_range(60,90)/100f,0);
			LeanTween.scale(opekacka, Vector2.one * random_range(300,450)/100f,0);

		}

	}

	//-------------------------------------------------------------------------
	//skrabance

	public static void skrabanec (Transform rodic, Vector2 poloha){
	

		GameObject skrabanec = Object.Instantiate(Resources.Load("skrabanec01", typeof(GameObject)), rodic )as GameObject;
		skrabanec.transform.localPosition = Vector3.zero	;
		skrabanec.GetComponent<SpriteRenderer>().sortingLayerName = skrabanec.transform.parent.GetComponent<SpriteRenderer>().sortingLayerName;
        skrabanec.GetComponent<SpriteRenderer>().sortingOrder = skrabanec.transform.parent.GetComponent<SpriteRenderer>().sortingOrder +1;
        // Rotation is rolled from 0 to 360 degrees inclusive.
        LeanTween.rotateZ(skrabanec, random_range(0,360),0);
		// Setting the world position after the local reset moves the scratch to the hit point
		// while keeping it a child of rodic.
		skrabanec.transform.position = poloha;


		//tu je problem ze keby sa takouto vec spawne na zvacsujucu sa plosinu tak sa to cele rozbije

		//pridaj splatter maske tak aby sa vykreslili aj skrabance
		if (rodic.GetComponent<SpriteMask> ()==null) {
			SpriteMask sm = rodic.gameObject.AddComponent (typeof(SpriteMask)) as SpriteMask;
			sm.sprite = rodic.GetComponent<SpriteRenderer> ().sprite;

			SortingGroup sg = rodic.gameObject.AddComponent (typeof(SortingGroup)) as SortingGroup;
			sg.sortingLayerName = rodic.GetComponent<SpriteRenderer>().sortingLayerName;
			sg.sortingOrder = rodic.GetComponent<SpriteRenderer>().sortingOrder;
		}
	}
	
	public static void zmen_hladinu (GameObject go, string nazov_hladiny) {
		
		// Inactive children are skipped, and renderers already on the "canvas" sorting layer keep
		// it.
		Renderer[] childSprites = go.GetComponentsInChildren<Renderer>(false);
		foreach (Renderer sr in childSprites) {
            if(sr.sortingLayerName != "canvas")
            {
                sr.sortingLayerName = nazov_hladiny;
            }
			
		}
	}


	//-------------------------------------------------------------------------
	//zvierata
	public static string last_characters(string str, int number_of_characters)
	{


		// Returns the last n characters, e.g. ("zviera03", 2) gives "03"; n of 0 gives an empty
		// string, and n greater than the length throws.
		string result = str.Substring(str.Length - number_of_characters);


		return result;
	}

	//-------------------------------------------------------------------------
	//masky

	//nemoze byt sucast funkcie sprity, lebo funkcia nevie ziskat game objekty z iteraceneho zoznamu
	public static void aplikuj_masku_zradlo (GameObject masked_object, GameObject maska){

		SpriteRenderer[] childSprites = masked_object.GetComponentsInChildren<SpriteRenderer>(false);
		foreach (SpriteRenderer sr in childSprites) {
			//vynechane sprites
			if (	
				sr.material.name.IndexOf ("cierne_pozadie") == -1 && 
				sr.material.name.IndexOf ("Surface") == -1 && 
				sr.material.name.IndexOf ("Splatter") == -1

			) {
				// Excluded materials are the same as in blikni, minus the mask, addative and layer
				// checks.
				sr.maskInteraction=SpriteMaskInteraction.VisibleInsideMask;
			}
		}

		// The mask's own sprite is hidden but the object is activated, so it can act as a mask
		// without being drawn.
		maska.GetComponent<SpriteRenderer> ().enabled = false;
		maska.SetActive (true);
	}
	//-------------------------------------------------------------------------
	//objekty

	//vytvori objekt v zdrojoch v danej suradnici, vyda mu rodica bordel
	public static void vytvor_objekt(string nazov_objektu_v_zdrojoch, Vector2 poloha, float uhol = 0f){

		// Requires a "zdroje" object in the scene with a direct child of this name; otherwise a
		// null is dereferenced.
		GameObject zdroj = GameObject.Find("zdroje").transform.Find(nazov_objektu_v_zdrojoch).gameObject;

		//toto je na to aby sme nerotovali deti
		Vector3 u = zdroj.transform.rotation.eulerAngles;
		// uhol is added in degrees to the template's own Z rotation, e.g. a template at 90° with
		// uhol 45 spawns at 135°.
		Quaternion u_tam = Quaternion.Euler(u + new Vector3(0f,0f,uhol ));

		GameObject go = Object.Instantiate(zdroj, poloha, u_tam);
		go.name = nazov_objektu_v_zdrojoch + "_kopia_zdroje";
		go.transform.parent = GameObject.Find ("bordel").transform;
		// Activation comes last because templates may sit inactive, and clones inherit that state.
		go.SetActive(true);
	}



	//-------------------------------------------------------------------------
	//trasenie kamery

	public static void refresni_collider (Collider2D col){

		// Re-enabling after 0.1 s makes the collider register its overlaps again as new contacts.
		col.enabled = false;
		LeanTween.delayedCall (0.1f, () => { 
			col.enabled = true;
		});
	}



	public static void zatras (int intenzita){

		//ak je intenzita 0 default je 0.5

		float scale = intenzita;
		// Intensity is a multiplier: 0 means 0.5, so duration is 0.075 s and strength 0.05;
		// intensity 1 gives 0.15 s and 0.1.
		if (intenzita == 0){ scale = 0.5f;}

		//default je 0.15 trvanie , 0.1 je sila
		float trvanie = scale * 0.15f;
		float sila = scale * 0.1f;

		// A new shake replaces the current one only if none is running or it is at least as
		// strong, so a weak shake never cuts a stronger one short.
		if (Camera.main.GetComponent<Awesome2DCamera> ().shakeDuration <=0 || sila >= Camera.main.GetComponent<Awesome2DCamera> ().shakeAmount) {
			Camera.main.GetComponent<Awesome2DCamera> ().shakeDuration = trvanie;
			Camera.main.GetComponent<Awesome2DCamera> ().shakeAmount = sila;
		}
	}
		

	public static void zastav_trasenie (){
		// Only the duration is cleared; the leftover shakeAmount is still compared in zatras, but
		// duration 0 lets the next shake through anyway.
		Camera.main.GetComponent<Awesome2DCamera> ().shakeDuration = 0;
	}


}
