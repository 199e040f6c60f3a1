using UnityEngine;
using System.Collections.Generic;

public class Dradetix_Resource : MonoBehaviour {
    
    public List<Sprite> spritePool = new List<Sprite>();

    /// <summary>
    /// Static, so it is shared by every instance. A name added again, as when the scene loads
    /// again, replaces the old entry.
    /// </summary>
    static Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

    void Awake()
    {
        int count = spritePool.Count;

        for (int a = 0; a < count; a++)
        {
            sprites[spritePool[a].name] = spritePool[a];
        }
    }

    // Static function
    public static Sprite GetSprite(string name)
    {
        Sprite sprite = null;

        sprites.TryGetValue(name, out sprite);

        return sprite;
    }
    
    public static Sprite GetRandomSprite()
    {
        // The int max is exclusive, so this gives 1–4 and looks up "1" to "4". It returns null
        // when the name is absent.
        int rand = Random.Range(1, 5);
        string name = rand.ToString("N0");

        Sprite sprite = null;

        sprites.TryGetValue(name, out sprite);
        
        
        return sprite;
    }
}
