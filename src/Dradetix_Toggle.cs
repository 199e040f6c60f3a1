/*
 * Holds an on/off flag that SetOff clears and this class never sets.
 */
using UnityEngine;

public class Dradetix_Toggle : MonoBehaviour
{
    public bool _isON;

    public void SetOff()
    {
        _isON = false;
    }
}
