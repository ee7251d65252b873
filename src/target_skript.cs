/*
 * Holds the object whose controllers ragdoll-part hits read and damage.
 */
using UnityEngine;

public class target_skript : MonoBehaviour
{
    public Transform target;
}
