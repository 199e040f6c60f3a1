using UnityEngine;
using System.Collections.Generic;

public class Dradetix_Prefeb : MonoBehaviour {
    
    public List<GameObject> prefebPool = new List<GameObject>();

    /// <summary>
    /// Static, so it is shared by every instance. A name added again, as when the scene loads
    /// again, replaces the old entry.
    /// </summary>
    static Dictionary<string, GameObject> prefebs = new Dictionary<string, GameObject>();

    void Awake()
    {
        int count = prefebPool.Count;

        for (int a = 0; a < count; a++)
        {
            prefebs[prefebPool[a].name] = prefebPool[a];
        }
    }

    // Static function
    public static GameObject GetPrefeb(string name)
    {
        GameObject prefeb = null;

        prefebs.TryGetValue(name, out prefeb);

        return prefeb;
    }

    public static GameObject GetRandomPrefeb()
    {
        // The int max is exclusive, so this gives 1–4 and looks up "1" to "4". It returns null
        // when the name is absent.
        int rand = Random.Range(1, 5);
        string name = rand.ToString("N0");

        GameObject prefeb = null;

        prefebs.TryGetValue(name, out prefeb);

        return prefeb;
    }
}
