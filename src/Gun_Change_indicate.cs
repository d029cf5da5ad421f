/*
 * Holds a distance value that the Inspector can set on each object.
 */
using UnityEngine;

public class Gun_Change_indicate : MonoBehaviour
{
    public float distance_from_Player;
    void OnEnable()
    {

    }
}
