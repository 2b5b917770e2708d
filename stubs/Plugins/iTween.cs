// Stand-in for iTween and iTweenPath: a tween component that moves or turns its object over time.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInOutExpo, easeInOutBack }
    public enum LoopType { none, pingPong }

    enum Kind { MoveTo, MoveBy, RotateBy }

    Kind kind;
    Hashtable args;
    Vector3[] path;
    Vector3 from, to, amount;
    Quaternion startRotation;
    float time = 1f, elapsed;
    /// <summary>
    /// Easing defaults to linear here, whereas iTween itself defaults to easeOutExpo when no
    /// "easetype" is given.
    /// </summary>
    EaseType ease = EaseType.linear;
    LoopType loop = LoopType.none;
    bool ignoreTimeScale, started, reverse;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        // A trailing key without a value is dropped silently here, whereas iTween logs an error
        // and returns null for an odd number of arguments.
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[((string)args[i]).ToLowerInvariant()] = args[i + 1];
        return table;
    }

    /// <summary>"path" (Vector3[]) to follow, in world space.</summary>
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveTo); }

    /// <summary>"x"/"y"/"z" to move by, along the object's own axes.</summary>
    public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveBy); }

    /// <summary>"x"/"y"/"z" in full turns about the object's own axes.</summary>
    public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, Kind.RotateBy); }

    static void Launch(GameObject target, Hashtable args, Kind kind)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.elapsed = -Number(args, "delay", 0f);
        tween.ignoreTimeScale = args["ignoretimescale"] is bool b && b;
        object easeArg = args["easetype"];
        if (easeArg != null)
            tween.ease = easeArg is EaseType e ? e : (EaseType)Enum.Parse(typeof(EaseType), easeArg.ToString());
        object loopArg = args["looptype"];
        if (loopArg != null)
            tween.loop = loopArg is LoopType l ? l : (LoopType)Enum.Parse(typeof(LoopType), loopArg.ToString());
    }

    static float Number(Hashtable args, string key, float fallback)
    {
        return args[key] != null ? Convert.ToSingle(args[key]) : fallback;
    }

    static Vector3 Amount(Hashtable args)
    {
        return new Vector3(Number(args, "x", 0f), Number(args, "y", 0f), Number(args, "z", 0f));
    }

    // Taken when the delay is over.
    void Begin()
    {
        started = true;
        Transform t = transform;
        from = t.position;
        startRotation = t.localRotation;
        if (kind == Kind.RotateBy)
            amount = Amount(args) * 360f;
        else if (kind == Kind.MoveBy)
            to = from + t.rotation * Amount(args);
        else
        {
            path = args["path"] as Vector3[];
            to = from;
        }
        time = Number(args, "time", 1f);
    }

    void Update()
    {
        elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (elapsed < 0f)
            return;
        if (!started)
            Begin();
        float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
        Apply(Ease(reverse ? 1f - t : t));
        if (t < 1f)
            return;
        if (loop == LoopType.none)
        {
            // Only the method name is used here: "oncompletetarget" and "oncompleteparams" are
            // ignored, whereas iTween sends the message with that parameter to that target.
            object onComplete = args["oncomplete"];
            if (onComplete != null)
                gameObject.SendMessage(onComplete.ToString(), SendMessageOptions.DontRequireReceiver);
            Destroy(this);
            return;
        }
        reverse = !reverse;
        elapsed -= time;
    }

    void Apply(float f)
    {
        if (kind == Kind.RotateBy)
            transform.localRotation = startRotation * Quaternion.Euler(amount * f);
        else
            transform.position = path != null ? PathPoint(f) : from + (to - from) * f;
    }

    float PathLength()
    {
        float length = 0f;
        for (int i = 1; i < path.Length; i++)
            length += Vector3.Distance(path[i - 1], path[i]);
        return length;
    }

    // The point at fraction f of the way along the path's straight segments.
    Vector3 PathPoint(float f)
    {
        // The object moves along straight lines between the nodes, unlike iTween, which follows a
        // Catmull-Rom curve through them.
        float left = PathLength() * f;
        for (int i = 1; i < path.Length; i++)
        {
            float d = Vector3.Distance(path[i - 1], path[i]);
            if (left <= d || i == path.Length - 1)
                return path[i - 1] + (path[i] - path[i - 1]) * (d > 0f ? left / d : 1f);
            left -= d;
        }
        return path.Length > 0 ? path[0] : transform.position;
    }

    float Ease(float t)
    {
        switch (ease)
        {
            case EaseType.easeInOutExpo:
                if (t <= 0f || t >= 1f)
                    return t;
                return t < 0.5f ? 0.5f * Mathf.Pow(2f, 20f * t - 10f) : 1f - 0.5f * Mathf.Pow(2f, 10f - 20f * t);
            case EaseType.easeInOutBack:
                const float s = 1.70158f * 1.525f;
                t *= 2f;
                if (t < 1f)
                    return 0.5f * t * t * ((s + 1f) * t - s);
                t -= 2f;
                return 0.5f * (t * t * ((s + 1f) * t + s) + 2f);
            default:
                return t;
        }
    }
}

/// <summary>A named list of world points that iTween.MoveTo can follow.</summary>
public class iTweenPath : MonoBehaviour
{
    public string pathName = "";
    public List<Vector3> nodes = new List<Vector3>();

    /// <summary>The nodes of the active path with that name, or null.</summary>
    public static Vector3[] GetPath(string requestedName)
    {
        foreach (UnityEngine.Object o in FindObjectsOfType(typeof(iTweenPath)))
        {
            iTweenPath p = (iTweenPath)o;
            if (p.pathName == requestedName)
                return p.nodes.ToArray();
        }
        Debug.Log("iTweenPath: no path named " + requestedName);
        return null;
    }
}
