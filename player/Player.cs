// The host's frame loop and typed commands: what a person does to the game, and the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Player
{
    /// <summary>
    /// One frame step of a thirtieth of a second. Wait passes it to EngineHost.Run, and Swipe
    /// advances the engine by exactly this step for each frame it simulates.
    /// </summary>
    public const float FrameTime = 1f / 30f;
    static bool registered;

    /// <summary>Registers the scenes and layers the game names (once per process).</summary>
    public static void Setup()
    {
        // Start calls Setup on every call, so this flag keeps layers and scenes from being
        // registered twice in one process.
        if (registered)
            return;
        registered = true;
        // The layer names must be registered before any scene is built, because InGameScene.Box
        // looks them up with LayerMask.NameToLayer.
        foreach (string layer in new[] { "OutBallCollider", "BallEndPosition", "AILayer" })
            EngineHost.RegisterLayer(layer);
        // Each name maps to a builder that LoadScene runs, so the strings here must match the
        // names passed to EngineHost.LoadScene.
        EngineHost.RegisterScene("Intro", IntroScene.Build);
        EngineHost.RegisterScene("MainLobby", LobbyScene.Build);
        EngineHost.RegisterScene("InGame", InGameScene.Build);
    }

    public static void Start()
    {
        Setup();
        EngineHost.LoadScene("Intro");
    }

    /// <summary>
    /// Every input command below ends with a short Wait, so the game can react before the next
    /// typed command is read.
    /// </summary>
    public static void Wait(float seconds) => EngineHost.Run(seconds, FrameTime);

    /// <summary>The active object whose path from its root ends with the given path.</summary>
    public static GameObject Find(string path)
    {
        GameObject found = null;
        // The walk visits only active objects, depth first, and keeps the first match. The path
        // must equal the full path or end with it after a slash, so "Close" matches
        // "PauseGroup/HelpDialog/Close" but not "XClose".
        Walk(go => { if (found == null && (PathOf(go) == path || PathOf(go).EndsWith("/" + path))) found = go; });
        return found;
    }

    public static bool Click(string path)
    {
        GameObject go = Find(path);
        if (go == null)
            return false;
        // With DontRequireReceiver, an object that has no OnClick handler raises no error, and
        // Click still reports true.
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        Wait(0.2f);
        return true;
    }

    public static void Key(KeyCode key)
    {
        Input.SetKeyDown(key);
        Wait(0.2f);
    }

    /// <summary>Presses at (x1, y1), drags to (x2, y2) over the given time and releases.</summary>
    public static void Swipe(Vector2 from, Vector2 to, float seconds = 0.2f)
    {
        Input.SetMousePosition(from);
        // The button goes down at the start point for one frame before any movement, so the game
        // sees the press where the swipe begins.
        Input.SetMouseButton(0, true);
        EngineHost.Frame(FrameTime);
        // The cast truncates, and Math.Max keeps at least one step, so a zero or negative duration
        // still jumps to the end point in a single frame.
        int steps = Math.Max(1, (int)(seconds / FrameTime));
        for (int i = 1; i <= steps; i++)
        {
            // Because i runs from 1 to steps, the last frame lands exactly on `to`. With 6 steps
            // the fractions are 1/6 through 6/6.
            Input.SetMousePosition(Vector3.Lerp(from, to, i / (float)steps));
            EngineHost.Frame(FrameTime);
        }
        Input.SetMouseButton(0, false);
        Wait(0.2f);
    }

    /// <summary>The active labels with their paths, and the buttons that can be clicked.</summary>
    public static string Screen()
    {
        var sb = new StringBuilder();
        Walk(go =>
        {
            UILabel label = go.GetComponent<UILabel>();
            // Newlines become " / " so each entry stays on one line. Because of the else-if, an
            // object with both a non-empty label and a button is listed as a label only.
            if (label != null && label.enabled && !string.IsNullOrEmpty(label.text))
                sb.Append(PathOf(go)).Append(": ").Append(label.text.Replace("\n", " / ")).Append('\n');
            else if (go.GetComponent<UIButton>() != null)
                sb.Append('[').Append(PathOf(go)).Append("]\n");
        });
        return sb.ToString();
    }

    public static string Command(string line)
    {
        // The line is split at the first space only, so a path containing spaces, such as "UI Root
        // (3D)/PauseGroup/ResumeButton", stays whole in arg.
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        // A word that does not parse becomes 0, so "swipe a b c d" swipes from (0,0) to (0,0)
        // instead of failing.
        float[] n = Array.ConvertAll(arg.Split(' ', StringSplitOptions.RemoveEmptyEntries), s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0f);
        switch (words[0])
        {
            case "":
                return "";
            case "show":
                return Screen();
            case "wait":
                // "wait" with no number waits one second.
                Wait(n.Length > 0 ? n[0] : 1f);
                return "";
            case "click":
                return Click(arg) ? "" : "No active object " + arg + "\n";
            case "key":
                // Enum.TryParse without ignoreCase is case-sensitive: "Space" parses, but "space"
                // gives "Unknown key".
                if (!Enum.TryParse(arg, out KeyCode key))
                    return "Unknown key " + arg + "\n";
                Key(key);
                return "";
            case "swipe":
                if (n.Length < 4)
                    return "swipe x1 y1 x2 y2 [seconds]\n";
                Swipe(new Vector2(n[0], n[1]), new Vector2(n[2], n[3]), n.Length > 4 ? n[4] : 0.2f);
                return "";
            case "pause":
            case "resume":
                // Both words share one call: the argument is true only for "pause".
                EngineHost.Pause(words[0] == "pause");
                Wait(0.1f);
                return "";
            case "network":
                if (arg != "on" && arg != "off")
                    return "network on|off\n";
                // "on" maps to local-network reachability, and "off" maps to NotReachable.
                EngineHost.Reachability = arg == "on" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
                return "";
            default:
                return "Unknown command " + words[0] + "\n";
        }
    }

    static string PathOf(GameObject go)
    {
        string path = go.name;
        // Parent names are prepended while walking up, giving a root-first path such as
        // "TopRightAnchor/Timer/TimeLabel".
        for (Transform t = go.transform.parent; t != null; t = t.parent)
            path = t.name + "/" + path;
        return path;
    }

    static void Walk(Action<GameObject> visit)
    {
        // The walk runs over a copy of the root list, so changes to the root collection while
        // visitors run do not disturb this pass.
        foreach (GameObject root in new List<GameObject>(EngineHost.RootObjects))
            Walk(root.transform, visit);
    }

    static void Walk(Transform t, Action<GameObject> visit)
    {
        // Checking activeSelf is enough here, because an inactive parent already stops the walk
        // before any of its children are reached.
        if (!t.gameObject.activeSelf)
            return;
        visit(t.gameObject);
        foreach (Transform child in t)
            Walk(child, visit);
    }
}
