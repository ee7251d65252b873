/*
 * Pools bullets and spawns rockets for every shooter. Start clones the "strela" template into the
 * "strely" container and numbers each clone. vypusti_strelu takes the bullet at the front of the
 * pool, enables the sub-bullet matching the requested type, aims it along the barrel with a small
 * random spread and moves it to the back of the list, so the least recently fired bullet is reused
 * next. vypusti_raketu instead instantiates a fresh rocket from a template under "strely" and
 * copies its speed, inherited velocity and flags onto it.
 */
using System.Collections.Generic;
using UnityEngine;

public class vytvor_strely_skript : MonoBehaviour
{

    GameObject vzor, ammobar, aktualna_podstrela;
    GameObject vzor_raketa;

    int pocet_striel = 50;
    [HideInInspector] public List<GameObject> strely_list = new List<GameObject>();

    int poradove_cislo_strely = 1;


    void Start()
    {

        Transform kontajner = GameObject.Find("strely").transform;
        vzor = transform.Find("strela").gameObject;
        // The template is deactivated before cloning, so every clone starts inactive.
        vzor.SetActive(false);

        // The bound is inclusive, so i runs from 0 to 50 and the pool holds 51 bullets numbered 1
        // to 51.
        for (int i = 0; i <= pocet_striel; i++)
        {
            GameObject nova = Instantiate(vzor, vzor.transform.position, vzor.transform.rotation);
            nova.transform.parent = kontajner;
            strely_list.Add(nova);

            nova.GetComponent<strela_skript>().poradove_cislo_strely = poradove_cislo_strely;
            poradove_cislo_strely++;
        }

        // Once the template is destroyed, only the clones remain.
        Destroy(vzor);
    }


    public void vypusti_strelu(GameObject hlaven, int typ_strely, bool moja_strela, Vector2 pridavok_rychlosti, float koeficient_sily_strely)
    {
        if (moja_strela == true)
        {
            _moje.zatras(0);
        }
        // Takes whichever bullet is first in the list, even one that is still active.
        GameObject s = strely_list[0];

        // This must run first because it sets aktualna_podstrela, which the sorting code below
        // uses.
        nastav_strelu(s, typ_strely, moja_strela, pridavok_rychlosti, koeficient_sily_strely);
        s.SetActive(true);


        // The spread is up to 1.8 degrees either way.
        float uhol_roztrielenia = Random.Range(-1.8f, 1.8f);


        Quaternion quat = hlaven.transform.rotation;



        // A negative world x scale means the barrel is mirrored, so 180 degrees are added to point
        // the bullet the other way.
        if (hlaven.transform.lossyScale.x > 0)
        {
            s.transform.rotation = Quaternion.Euler(quat.eulerAngles.x, quat.eulerAngles.y, quat.eulerAngles.z + uhol_roztrielenia);
        }
        else
        {
            s.transform.rotation = Quaternion.Euler(quat.eulerAngles.x, quat.eulerAngles.y, quat.eulerAngles.z + uhol_roztrielenia + 180);
        }

        // Type 13 always draws on the "rex" layer at orders -510 and -500. Every other type draws
        // 5 orders below the barrel's parent.
        if (typ_strely != 13)
        {
            aktualna_podstrela.GetComponent<SpriteRenderer>().sortingLayerName = hlaven.transform.parent.GetComponent<SpriteRenderer>().sortingLayerName;
            aktualna_podstrela.GetComponent<SpriteRenderer>().sortingOrder = hlaven.transform.parent.GetComponent<SpriteRenderer>().sortingOrder - 5;
            aktualna_podstrela.GetComponent<TrailRenderer>().sortingLayerName = hlaven.transform.parent.GetComponent<Renderer>().sortingLayerName;
            aktualna_podstrela.GetComponent<TrailRenderer>().sortingOrder = hlaven.transform.parent.GetComponent<Renderer>().sortingOrder - 5;
        }else
        {
            aktualna_podstrela.GetComponent<SpriteRenderer>().sortingLayerName = "rex";
            aktualna_podstrela.GetComponent<SpriteRenderer>().sortingOrder = -510;
            aktualna_podstrela.GetComponent<TrailRenderer>().sortingLayerName = "rex";
            aktualna_podstrela.GetComponent<TrailRenderer>().sortingOrder = -500;
        }


        s.GetComponent<strela_skript>().v_pohybe = true;
        s.GetComponent<strela_skript>().hlaven = hlaven;
        s.transform.position = hlaven.transform.position;

        // Removing and re-adding moves the bullet to the back, so with 51 entries it is reused
        // only after 50 other shots.
        strely_list.Remove(s);
        strely_list.Add(s);
    }

    public void vypusti_raketu(GameObject hlaven, int typ_rakety, bool moja_strela, Vector2 pridavok_rychlosti, bool navigovana)
    {
        // Any type other than 1 or 2 reuses the template chosen by the previous call.
        if (typ_rakety == 1)
        {
            vzor_raketa = GameObject.Find("strely").transform.Find("raketa01").gameObject;
        }
        if (typ_rakety == 2)
        {
            vzor_raketa = GameObject.Find("strely").transform.Find("raketa02").gameObject;
        }

        // Rockets are new instances, not pooled.
        GameObject s = Instantiate(vzor_raketa, hlaven.transform.position, Quaternion.Euler(Vector3.zero));


        // Rockets get no random spread.
        float uhol_roztrielenia = 0f;


        Quaternion quat = hlaven.transform.rotation;



        if (hlaven.transform.lossyScale.x > 0)
        {
            s.transform.rotation = Quaternion.Euler(quat.eulerAngles.x, quat.eulerAngles.y, quat.eulerAngles.z + uhol_roztrielenia);
        }
        else
        {
            s.transform.rotation = Quaternion.Euler(quat.eulerAngles.x, quat.eulerAngles.y, quat.eulerAngles.z + uhol_roztrielenia + 180);
        }

        s.SetActive(true);

        Transform chvost = s.transform.Find("chvost");
        s.GetComponent<SpriteRenderer>().sortingLayerName = hlaven.transform.parent.GetComponent<SpriteRenderer>().sortingLayerName;
        s.GetComponent<SpriteRenderer>().sortingOrder = hlaven.transform.parent.GetComponent<SpriteRenderer>().sortingOrder - 5;


        // The SortingGroup is set only for player rockets.
        if (moja_strela == true)
        {
            s.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingLayerName = hlaven.transform.parent.GetComponent<SpriteRenderer>().sortingLayerName;
            s.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = hlaven.transform.parent.GetComponent<SpriteRenderer>().sortingOrder - 5;
        }

        chvost.GetComponent<Renderer>().sortingLayerName = hlaven.transform.parent.GetComponent<Renderer>().sortingLayerName;
        chvost.GetComponent<Renderer>().sortingOrder = hlaven.transform.parent.GetComponent<Renderer>().sortingOrder - 5;


        // Speed comes from the rocket's own vlastnosti_strely_skript.
        s.GetComponent<raketa_skript>().rychlost = s.GetComponent<vlastnosti_strely_skript>().rychlost_strely;
        s.GetComponent<raketa_skript>().pridavok_rychlosti = pridavok_rychlosti;
        s.GetComponent<raketa_skript>().v_pohybe = true;
        s.GetComponent<raketa_skript>().hlaven = hlaven;
        s.GetComponent<raketa_skript>().moja_strela = moja_strela;
        s.GetComponent<raketa_skript>().navigovana = navigovana;

        s.transform.position = hlaven.transform.position;
    }

    void nastav_strelu(GameObject str, int typ_strely, bool moja_strela, Vector2 pridavok_rychlosti, float koeficient_sily_strely)
    {
        // Inactive children are included so sub-bullets hidden by earlier shots can be found.
        vlastnosti_strely_skript[] vsetky_podstrely = str.GetComponentsInChildren<vlastnosti_strely_skript>(true);
        foreach (vlastnosti_strely_skript t in vsetky_podstrely)
        {
            // Every matching sub-bullet is enabled, and the last match becomes aktualna_podstrela.
            // With no match, aktualna_podstrela keeps its earlier value.
            if (t.typ_strely == typ_strely)
            {
                aktualna_podstrela = t.gameObject;
                aktualna_podstrela.SetActive(true);
                aktualna_podstrela.GetComponent<Renderer>().enabled = true;
                str.GetComponent<strela_skript>().aktualna_podstrela = aktualna_podstrela;


                str.GetComponent<strela_skript>().rychlost = aktualna_podstrela.GetComponent<vlastnosti_strely_skript>().rychlost_strely;
                // Type 3 varies its speed by up to 20 percent, so a speed of 10 becomes anything
                // from 8 to 12.
                if (typ_strely == 3) str.GetComponent<strela_skript>().rychlost *= Random.Range(0.8f, 1.2f);
                // Strength is scaled by the coefficient, so 5 * 1.5 gives 7.5.
                str.GetComponent<strela_skript>().sila_strely = aktualna_podstrela.GetComponent<vlastnosti_strely_skript>().sila_strely * koeficient_sily_strely;
                str.GetComponent<strela_skript>().moja_strela = moja_strela;
                str.GetComponent<strela_skript>().pridavok_rychlosti = pridavok_rychlosti;
                str.GetComponent<strela_skript>().typ_strely = typ_strely;

            }else
            {
                t.gameObject.SetActive(false);

            }
        }
    }



}
