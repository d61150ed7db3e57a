// The engine's part: starts the time server, builds the game's scenes as their scene files would,
// runs frames and delivers taps and touches from typed commands (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public static partial class Game
{
    /// <summary>
    /// Every frame advances the scenes by this step, so Wait(1) runs Math.Round(1 / (1/30f)) = 30
    /// frames.
    /// </summary>
    public const float FrameLength = 1f / 30;
    static bool registered;

    public static void Main()
    {
        var server = new TimeServer();
        // Set before the first scene loads, so web requests from its scripts already go to the
        // server's port.
        WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", server.Port);
        Launch("Splash");
        string line;
        while (!SceneHost.quitRequested && (line = Console.ReadLine()) != null) Run(line);
        if (!SceneHost.quitRequested) Application.Quit();
    }

    // Loads a scene and runs its first frame.
    public static void Launch(string scene)
    {
        if (!registered)
        {
            SceneHost.Register("Splash", Splash);
            SceneHost.Register("CustomMainMenu", MainMenuScene);
            SceneHost.Register("UILevelSelection", LevelSelection);
            SceneHost.Register("Forest", Forest);
            SceneHost.Register("RewardsScene", Rewards);
            registered = true;
        }
        // Loading is followed by one frame, so the new scene has run its first frame before the
        // next command is read.
        SceneHost.Load(scene);
        SceneHost.Frame(FrameLength);
    }

    public static void Run(string line)
    {
        // Splits on whitespace, except that a double-quoted run is one word without its quotes: x
        // text "Reach the beacon" gives x, text and Reach the beacon.
        string[] words = Regex.Matches(line, "\"([^\"]*)\"|\\S+").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
        try
        {
            // A blank line passes no frame; wait passes only its counted frames, and show, prefs
            // and quit pass none.
            if (words.Length == 0) return;
            else if (words[0] == "wait") Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
            else if (words[0] == "show") Console.WriteLine(Screen());
            else if (words[0] == "prefs") Console.WriteLine(PlayerPrefs.Describe());
            else if (words[0] == "quit") Application.Quit();
            else
            {
                Act(words);
                SceneHost.Frame(FrameLength);
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + e.Message);
            SceneHost.Frame(FrameLength);
        }
    }

    public static void Wait(float seconds)
    {
        // Rounds to whole frames: 0.5 s gives 15, and 0.01 s gives none.
        for (int i = 0; i < Math.Round(seconds / FrameLength); i++) SceneHost.Frame(FrameLength);
    }

    // <object> <member> [values]: the longest run of leading words that names an active object is the object.
    static void Act(string[] words)
    {
        int k = words.Length - 1;
        while (k > 0 && GameObject.Find(string.Join(" ", words.Take(k))) == null) k--;
        if (k == 0) throw new ArgumentException("no active object in '" + string.Join(" ", words) + "'");
        // For Move Area OnMouseDown, the first try, k = 2, finds Move Area, so the member is
        // OnMouseDown with no values.
        GameObject target = GameObject.Find(string.Join(" ", words.Take(k)));
        string member = words[k];
        string[] values = words.Skip(k + 1).ToArray();
        // The world touches only an enabled collider.
        Collider collider = target.GetComponent<Collider>();
        // A press or trigger on a disabled collider is dropped without error, and Run still passes
        // a frame.
        if (collider != null && !collider.enabled && (member == "OnMouseDown" || member.StartsWith("OnTrigger"))) return;
        foreach (MonoBehaviour b in target.GetComponents<MonoBehaviour>())
        {
            // The first behaviour with a method of that name, or else a public field, decides, and
            // a method wins over a field on the same behaviour.
            MethodInfo method = SceneHost.FindMethod(b.GetType(), member);
            FieldInfo field = b.GetType().GetField(member);
            if (method != null)
            {
                // Each parameter takes the value at its position; too few values throw an index
                // error that Run prints, and extra ones are ignored.
                object[] args = method.GetParameters().Select((p, i) => Value(p.ParameterType, values[i])).ToArray();
                // SendMessage reaches every behaviour of the object that has the method, not only
                // the one found here.
                target.SendMessage(member, args.Length == 1 ? args[0] : args);
                return;
            }
            if (field != null)
            {
                field.SetValue(b, Value(field.FieldType, values[0]));
                return;
            }
        }
        throw new ArgumentException(target.name + " has no " + member);
    }

    // A value that names an object passes that object, or its collider.
    static object Value(Type type, string value) =>
        type == typeof(string) ? value
        : type == typeof(Collider) ? GameObject.Find(value).GetComponent<Collider>()
        : type == typeof(GameObject) ? GameObject.Find(value)
        : type == typeof(Texture) ? new Texture { name = value }
        : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);

    // The active objects with their texts, image fills and what is disabled.
    public static string Screen()
    {
        var lines = new List<string>();
        void Add(Transform t, string indent)
        {
            // An object hidden by its own flag is left out together with all its children.
            if (!t.gameObject.activeSelf) return;
            lines.Add(indent + t.name + string.Concat(t.gameObject.GetComponents<Component>().Select(Describe)));
            for (int i = 0; i < t.childCount; i++) Add(t.GetChild(i), indent + "  ");
        }
        foreach (GameObject o in SceneHost.Objects.Where(o => o.transform.parent == null).ToList()) Add(o.transform, "");
        return string.Join(Environment.NewLine, lines);
    }

    /// <summary>
    /// Only the first matching case shows: a disabled Text still shows its text, and a disabled
    /// Image at fill 0.5 shows only fill 0.50.
    /// </summary>
    static string Describe(Component c) =>
        c is Text text ? " \"" + text.text + "\""
        : c is Image image && image.fillAmount < 1 ? " fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture)
        : c is Behaviour b && !b.enabled ? " (" + c.GetType().Name + " off)"
        : c is Collider collider && !collider.enabled ? " (" + c.GetType().Name + " off)"
        : "";
}
