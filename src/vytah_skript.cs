/*
 * Plays the start sound when speed rises above 0.2 and the stop sound when it falls below 0.2.
 * Comparing with the previous physics step makes each crossing sound once, and a sound that is
 * already playing is not restarted.
 */
using UnityEngine;

public class vytah_skript : MonoBehaviour
{

    Rigidbody2D rb;
    PlaySound ps;
    float rychlost, rychlost_zaloha;
    float medzna_rychlost = 0.2f;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        ps = transform.Find("gramec").GetComponent<PlaySound>();
    }

    void FixedUpdate()
    {
        rychlost = rb.velocity.magnitude;

        if (rychlost > medzna_rychlost && rychlost_zaloha < medzna_rychlost)
        {
            if(ps.is_playing("elevator_start") == false)
                ps.zahraj_shot("elevator_start");
        }
        if (rychlost < medzna_rychlost && rychlost_zaloha > medzna_rychlost)
        {
            if (ps.is_playing("elevator_stop") == false)
                ps.zahraj_shot("elevator_stop");
        }

        rychlost_zaloha = rychlost;


    }
}
