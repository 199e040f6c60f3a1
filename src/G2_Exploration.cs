/*
 * Carries only an exploration ID in a public field.
 */
using UnityEngine;

public class G2_Exploration : MonoBehaviour
{
    public int _expID;
}
