/*
 * Turns its game object off when Unity first calls Start.
 */
using UnityEngine;

public class Deactive : MonoBehaviour
{
    void Start()
    {
        // Start runs once per instance, so later reactivation stays active.
        gameObject.SetActive(false);
    }
}
