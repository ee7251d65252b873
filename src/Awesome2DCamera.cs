/*
 * Makes an orthographic camera follow a target each frame. Update first adjusts the zoom through
 * nastav_zoom. It then builds a position from the target's position, fixed offsets, a horizontal
 * look-ahead that follows dc.smer and a vertical nudge toward kukatko, clamps its x between the
 * two border objects and adds any active shake. Start must run first, because it caches the
 * borders, the dino_controller and kukatko that Update reads. The look-ahead value facing_offset2
 * is eased by LeanTween over 0.6 s when the direction changes, and eased back to 0 once after
 * dc.zivot drops to 0 or below.
 */
using UnityEngine;

public class Awesome2DCamera : MonoBehaviour
{
    /// <summary>
    /// Seconds of shake left; Update counts this down and adds a random offset of up to shakeAmount
    /// while it is above zero.
    /// </summary>
    [HideInInspector]
    public float shakeDuration;
    [HideInInspector]
    public float shakeAmount = 10f;

    public Vector3 offset = new Vector3(0, 1.5f, -5);
    public Vector2 extra_offset = Vector2.zero;
    [HideInInspector]
    public float facing_offset = 2f;
    [HideInInspector]
    public Vector2 android_offset = Vector3.up * -1;
    public GameObject target;
    [HideInInspector]
    public GameObject target_zaloha;

    float border_left;
    float border_right;
    float border_right_zaloha;

    float minX;
    float maxX;
    public float minZoom = 4.5f;
    public float maxZoom = 6;
    public float maxVelocity = 10;
    public float min_zoom_velocity = 6;
    public float extra_zoom = 0;
    Vector3 targetPos;
    [HideInInspector]
    public float facing_offset2;
    [HideInInspector]
    float facing_offset_y;

    dino_controller dc;
    int smer_zaloha;
    Transform kukatko;

    float trvanie_maxvelocity;
    bool facing_offset2_is_back;

    void Start()
    {
        // In any scene but "_menu" the target is replaced by the "trex" object. The camera then
        // snaps to the target, keeping its own z.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "_menu")
        {
            target = GameObject.Find("trex");
        }

        facing_offset2 = facing_offset;
        transform.position = new Vector3(target.transform.position.x, target.transform.position.y, transform.position.z);
        targetPos = transform.position;
        border_left = GameObject.Find("border_left").transform.position.x;
        border_right = GameObject.Find("border_right").transform.position.x;
        // The right border is saved here and restored from this copy on every Update before the
        // clamp.
        border_right_zaloha = border_right;
        target_zaloha = target;
        dc = GameObject.Find("trex").GetComponent<dino_controller>();
        kukatko = GameObject.Find("kukatko").transform;
    }

    void Update()
    {
        if (target)
        {
            nastav_zoom();

            Vector3 shakeVector = Vector3.zero;
            if (shakeDuration > 0)
            {
                shakeVector = Random.insideUnitCircle * shakeAmount; //Random.insideUnitCircle vracia Vector2
                shakeDuration -= Time.deltaTime;
            }

            if (dc.zivot > 0)
            {
                // A tween starts only when the direction changes. Its end value is facing_offset
                // times dc.smer times (1 + extra_zoom), so facing_offset 2, extra_zoom 0.5 and
                // smer -1 give -3.
                if (dc.smer != smer_zaloha)
                {
                    LeanTween.value(gameObject, facing_offset2, facing_offset * (dc.smer + extra_zoom * dc.smer), 0.6f).setEaseOutSine().setOnUpdate((float val) =>
                    {
                        facing_offset2 = val;
                    });
                }
            }
            else
            {
                // The flag lets the return to 0 start only once after death, instead of restarting
                // a tween every frame.
                if (!facing_offset2_is_back)
                {
                    facing_offset2_is_back = true;
                    LeanTween.value(gameObject, facing_offset2, 0, 0.6f).setEaseOutSine().setOnUpdate((float val) =>
                    {
                        facing_offset2 = val;
                    });
                }
            }
            smer_zaloha = dc.smer;

            // The vertical nudge is one fifth of the height gap to kukatko, clamped to ±1.3; a gap
            // of 10 would give 2 and is cut to 1.3.
            float minus = (kukatko.position.y - transform.position.y) * 0.2f;
            if (minus < -1.3f)
            {
                minus = -1.3f;
            }
            if (minus > 1.3f)
            {
                minus = 1.3f;
            }
            Vector3 facing_offset_vector = new Vector3(facing_offset2, minus, 0);
            border_right = border_right_zaloha;

            // Half the visible width is orthographicSize times the aspect ratio, so the clamp
            // keeps the view's edges, not its centre, inside the borders; size 5 at 16:9 gives
            // about 8.89. If the borders are closer than a full view width, minX exceeds maxX and
            // the second clamp wins, pinning x to maxX.
            float cameraHalfWidth = Camera.main.orthographicSize * ((float)Screen.width / Screen.height);
            minX = border_left + cameraHalfWidth;
            maxX = border_right - cameraHalfWidth;

            targetPos = target.transform.position + offset + facing_offset_vector + (Vector3)extra_offset + (Vector3)android_offset;
            targetPos.x = targetPos.x < minX ? minX : targetPos.x;
            targetPos.x = targetPos.x > maxX ? maxX : targetPos.x;
            transform.position = targetPos + shakeVector;
        }
    }
    /// <summary>
    /// Eases the orthographic size toward a goal picked from the target's Rigidbody2D speed. The
    /// speed counts only after it has stayed at or above min_zoom_velocity for more than 0.5 s.
    /// Until then vel2 stays 0 and the size heads back to minZoom + extra_zoom three times faster.
    /// The goal is Lerp(minZoom, maxZoom, vel2 / maxVelocity), and Lerp clamps the fraction: with
    /// the defaults a speed of 8 gives 4.5 + 1.5 × 0.8 = 5.7, and any speed of 10 or more gives 6.
    /// </summary>
    private void nastav_zoom()
    {
        if (target != null)
        {
            float vel = Mathf.Abs(target.GetComponent<Rigidbody2D>().velocity.magnitude);
            float vel2 = 0;
            if (vel >= min_zoom_velocity)
            {
                trvanie_maxvelocity += Time.deltaTime;
            }
            else
            {
                trvanie_maxvelocity = 0;
            }
            if (trvanie_maxvelocity > 0.5f) //ked sa to fyzikalne v target rozbehne, zoomine kameru
            {
                vel2 = vel;
            }
            float pri_malej_rychlosti_priblizovat_rychlejsie = 1;
            if (vel2 < min_zoom_velocity)
            {
                pri_malej_rychlosti_priblizovat_rychlejsie = 3;
            }

            float velocity_normalized = Mathf.Lerp(minZoom, maxZoom, vel2 / maxVelocity) + extra_zoom;
            bool animovat_zoom = true;
            if (animovat_zoom)
            {
                // Lerping by deltaTime times the rate moves a fixed fraction of the remaining gap
                // each frame, so the size closes in gradually and doesn't overshoot while that
                // product stays below 1.
                Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, velocity_normalized, Time.deltaTime * pri_malej_rychlosti_priblizovat_rychlejsie);
            }
            else
            {
                Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, velocity_normalized, Time.deltaTime * 0.6f);
            }
        }
    }
}
