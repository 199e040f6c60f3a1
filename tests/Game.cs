using System;
using System.IO;
using System.Reflection;
using EVVONEX;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does. The engine stand-in is static, so each start first clears what a
/// new process would not have: the objects, the scripts' static state and the player data singleton.
/// </summary>
static class Game
{
    static string _prefs;

    /// <summary>A first start: nothing saved yet.</summary>
    public static void New()
    {
        _prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
        Start();
    }

    /// <summary>A start that finds what the last one saved.</summary>
    public static void Start()
    {
        Engine.Reset();
        foreach (Type type in typeof(PlayerData).Assembly.GetTypes())
        {
            if (type.ContainsGenericParameters || type.Name.StartsWith("<"))
                continue;
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (field.IsLiteral || field.IsInitOnly)
                    continue;
                if (field.GetValue(null) is System.Collections.IDictionary)
                    ((System.Collections.IDictionary)field.GetValue(null)).Clear();
                else
                    field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
            }
        }
        typeof(BF_Singleton<BF_DataManager>).GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        PlayerPrefs.path = _prefs;
        UnityEngine.Random.InitState(7);
        Commands.Start();
    }

    public static void Restart()
    {
        Engine.Quit();
        Start();
    }

    /// <summary>The scene loaded a second time in the same program: the scripts' static state stays.</summary>
    public static void Reload()
    {
        Engine.Reset();
        Commands.Start();
    }

    public static PlayerData Data
    {
        get { return BF_DataManager.Instance.playerData; }
    }

    public static string Run(string line)
    {
        return Commands.Run(line);
    }

    public static T Get<T>(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null)
            throw new ArgumentException("no active object " + name);
        return go.GetComponent<T>();
    }

    public static string Text(string name)
    {
        return Get<Text>(name).text;
    }

    public static bool Active(string name)
    {
        return GameObject.Find(name) != null;
    }

    public static double Hp
    {
        get { return double.Parse(Text("Planet.HpText")); }
    }

    /// <summary>Taps until the monster id changes; at most limit taps.</summary>
    public static int TapUntilKill(int limit = 50)
    {
        int monster = Data._monsterID, planet = Data._planetID;
        for (int n = 1; n <= limit; n++)
        {
            Run("tap");
            if (Data._monsterID != monster || Data._planetID != planet)
                return n;
        }
        throw new InvalidOperationException("the monster did not fall");
    }
}
