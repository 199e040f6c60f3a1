/*
 * Wraps Unity's Handheld.Vibrate for callers wanting a device vibration.
 */
using UnityEngine;

public static class Dradetix_Vibration
{
    public static void Vibrate(int ms)
    {
        Handheld.Vibrate();
    }
}
