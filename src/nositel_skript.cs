/*
 * Only exposes one public animation clip field, with no behaviour of its own.
 */
using UnityEngine;

public class nositel_skript : MonoBehaviour
{
    public AnimationClip anim_clip_panko_odpadni_chrbat;
}
