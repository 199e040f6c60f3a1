/*
 * Turns one typed line into a player action on the running scene and returns what happened,
 * followed by a status summary. Run trims and splits the line, Execute dispatches on the first
 * word to Tap, Click, Call, Show or a direct engine call, and Run turns any exception into an
 * "error:" line. Most actions step the engine by one or more frames of Scene.Step, so the status
 * line returned with a command already shows its effect. Status reads the player data and the
 * active Planet object. Program calls Start once before the first Run.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using EVVONEX;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns typed commands into the input a player gives; each answers with what it did and a status line.
/// </summary>
public static class Commands
{
    /// <summary>
    /// The centre of the screen, with z 0: a 1920x1080 screen gives (960, 540, 0). This is where
    /// the "tap" command touches.
    /// </summary>
    public static Vector3 PlanetOnScreen
    {
        get { return new Vector3(Screen.width / 2f, Screen.height / 2f, 0); }
    }

    /// <summary>Loads the built scene and runs its first frame.</summary>
    public static void Start()
    {
        Scene.Build();
        Engine.Load();
        Engine.Frame(Scene.Step);
    }

    public static string Run(string line)
    {
        // Only spaces separate words, and runs of spaces give no empty words, so "tap   3" becomes
        // ["tap", "3"]. A blank line returns "" with no status.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return "";
        string answer;
        try
        {
            answer = Execute(words, line.Trim());
        }
        catch (Exception e)
        {
            // Exceptions thrown inside a method invoked through reflection arrive wrapped in
            // TargetInvocationException, so the inner one is reported. Parse failures and missing
            // arguments land here as well.
            Exception cause = e is TargetInvocationException ? e.InnerException : e;
            answer = "error: " + cause.GetType().Name + ": " + cause.Message;
        }
        // The status is always appended, and the answer gets a line break only when it is
        // non-empty.
        return (answer.Length > 0 ? answer + "\n" : "") + Status();
    }

    static string Execute(string[] w, string line)
    {
        switch (w[0])
        {
            case "tap":
                // The count is optional: "tap" taps once, "tap 5" five times. Each tap costs two
                // frames.
                for (int i = 0, n = w.Length > 1 ? int.Parse(w[1]) : 1; i < n; i++)
                    Tap(PlanetOnScreen);
                return "";
            case "tapat":
                Tap(new Vector3(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture), 0));
                return "";
            case "click":
                return Click(Find(w[1], true));
            case "type":
                // The text is the rest of the trimmed line after the object name, so inner spaces
                // survive: "type Box a  b" sets "a  b". No frame is run.
                Find(w[1], true).GetComponent<InputField>().text = line.Substring(line.IndexOf(w[1]) + w[1].Length).Trim();
                return "";
            case "key":
                if (w[1] != "escape")
                    return "unknown key: " + w[1];
                // Escape is the only supported key. It is pressed during a single frame.
                Engine.Frame(Scene.Step, null, KeyCode.Escape);
                return "";
            case "wait":
                // Seconds are parsed with the invariant culture, so "1.5" works in every locale.
                Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture), Scene.Step);
                return "";
            case "call":
                // Inactive objects are searched too, so methods on hidden windows can be called.
                // The words after the method name are its arguments.
                return Call(Find(w[1], false), w[2], w.Skip(3).ToArray());
            case "show":
                // Without a name every visible text is listed. With one, only texts under that
                // active object are listed.
                return Show(w.Length > 1 ? Find(w[1], true) : null);
        }
        return "unknown command: " + w[0];
    }

    public static string Status()
    {
        PlayerData data = BF_DataManager.Instance.playerData;
        GameObject planet = GameObject.Find("Planet");
        // GameObject.Find sees only active objects, so a hidden or missing planet shows "-".
        string hp = planet != null ? planet.GetComponent<G2_Planet>().HpText.text : "-";
        return "planet " + data._planetID + " monster " + data._monsterID + " hp " + hp + " gold " + data.gold + " jewels " + data._jewel + " coins " + data._coin;
    }

    /// <summary>A frame with a touch at the screen point, then a frame for the bullets to land.</summary>
    public static void Tap(Vector3 screenPosition)
    {
        Engine.Frame(Scene.Step, screenPosition);
        Engine.Frame(Scene.Step);
    }

    /// <summary>
    /// GameObject.Find returns only active objects. With activeOnly false, the first object in
    /// Engine.Objects with that exact name is the fallback. A miss throws, and Run reports it as an
    /// error line.
    /// </summary>
    static GameObject Find(string name, bool activeOnly)
    {
        GameObject go = GameObject.Find(name);
        if (go == null && !activeOnly)
            go = Engine.Objects.FirstOrDefault(o => o.name == name);
        if (go == null)
            throw new ArgumentException("no " + (activeOnly ? "active " : "") + "object named " + name);
        return go;
    }

    static string Click(GameObject go)
    {
        Button button = go.GetComponent<Button>();
        Toggle toggle = go.GetComponent<Toggle>();
        // A Button wins over a Toggle on the same object. A disabled or non-interactable control
        // runs no frame.
        if (button != null && button.enabled && button.interactable)
            button.onClick.Invoke();
        else if (toggle != null && toggle.enabled && toggle.interactable)
            toggle.isOn = !toggle.isOn;
        else
            return go.name + " can't be pressed";
        // One frame lets the listeners' effects reach the status line.
        Engine.Frame(Scene.Step);
        return "";
    }

    static string Call(GameObject go, string method, string[] args)
    {
        foreach (Component c in go.GetComponents<Component>())
        {
            // Components are tried in order and methods as reflection lists them. The first public
            // method with the right name and parameter count is invoked, so among same-count
            // overloads the first listed wins.
            foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (m.Name != method || ps.Length != args.Length)
                    continue;
                object[] values = new object[args.Length];
                // GameObject parameters are looked up by name, inactive objects included. Other
                // parameters go through Convert.ChangeType with the invariant culture: "2.5"
                // becomes 2.5f for a float.
                for (int i = 0; i < args.Length; i++)
                    values[i] = ps[i].ParameterType == typeof(GameObject) ? Find(args[i], false) : Convert.ChangeType(args[i], ps[i].ParameterType, CultureInfo.InvariantCulture);
                object result = m.Invoke(m.IsStatic ? null : c, values);
                // An IEnumerator result is run as a coroutine on the component instead of being
                // printed.
                if (result is IEnumerator)
                    ((MonoBehaviour)c).StartCoroutine((IEnumerator)result);
                Engine.Frame(Scene.Step);
                // A method returning 42 answers "= 42". Void methods and coroutines answer "".
                return result == null || result is IEnumerator ? "" : "= " + result;
            }
        }
        return go.name + " has no method " + method + " taking " + args.Length + " arguments";
    }

    static string Show(GameObject under)
    {
        StringBuilder sb = new StringBuilder();
        foreach (GameObject go in Engine.Objects)
        {
            Text text = go.GetComponent<Text>();
            // Only enabled Text components on objects active in the hierarchy are listed. Line
            // breaks become " | " so each text fits on one line.
            if (text != null && text.enabled && go.activeInHierarchy && (under == null || Below(go.transform, under.transform)))
                sb.AppendLine(go.name + ": " + text.text.Replace("\n", " | "));
        }
        return sb.ToString().TrimEnd();
    }

    /// <summary>
    /// Walks up the parents, so root counts as below itself.
    /// </summary>
    static bool Below(Transform t, Transform root)
    {
        for (; t != null; t = t.parent)
        {
            if (t == root)
                return true;
        }
        return false;
    }
}
