using System;
using UnityEngine;

/// <summary>
/// Raises onTouchDown with the screen position when the screen is touched.
/// </summary>
public class InputTouch : MonoBehaviour
{
    public static event Action<Vector3> onTouchDown;

    void Update()
    {
        if (Input.GetMouseButtonDown(0) && onTouchDown != null)
        {
            onTouchDown(Input.mousePosition);
        }
    }
}
