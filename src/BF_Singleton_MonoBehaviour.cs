/*
 * A MonoBehaviour base that adds no members to Singleton<T>.
 */
using UnityEngine;

public class BF_Singleton_MonoBehaviour<T> : Singleton<T> where T : MonoBehaviour
{
}
