/*
 * Gives lazy access to a scene object of type T. It runs FindObjectOfType only while no live
 * instance is cached, and Instance returns null when there is none.
 */
using UnityEngine;


public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T _instance;

    public static T Instance
    {
        get
        {
            // 인스턴스가 없을때만 찾음.
            if (Singleton<T>._instance == null)
            {
                Singleton<T>._instance = FindObjectOfType<T>();
            }

            return Singleton<T>._instance;
        }
    }
}
