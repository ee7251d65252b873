/*
 * Stops a slow body from tipping over. While its speed is at most max_rychlost and its tilt passes
 * plus or minus max_naklon degrees, it sets an angular velocity back toward level, 10 * 8 = 80
 * degrees per second with the defaults.
 */
using UnityEngine;

public class vyvazuj_skript : MonoBehaviour
{
    Rigidbody2D rb;
    float uhol;
    public float max_naklon = 45f;
    public float rychlost_vracania = 8;
    public float max_rychlost = 1f;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }


    void FixedUpdate()
    {
        if (rb.velocity.magnitude > max_rychlost)
        {
            return;
        }

        // Wrapped into the range -180 to 180 so tilt can be compared in both directions.
        uhol = transform.rotation.eulerAngles.z;
        if (uhol > 180)
        {
            uhol -= 360;
        }
        if (uhol < -180)
        {
            uhol += 360;
        }

        if (uhol > max_naklon)
        {
            rb.angularVelocity = -10f * rychlost_vracania;
        }
        if (uhol < -1 * max_naklon)
        {
            rb.angularVelocity = 10f * rychlost_vracania;
        }
    }
}
