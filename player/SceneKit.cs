// Small helpers the scene builders use to lay out objects as a scene asset would hold them.
using UnityEngine;

public static class SceneKit
{
    /// <summary>The object at path under parent (or a root), made with any missing objects on the way.</summary>
    public static GameObject Obj(string path, GameObject parent = null, bool active = true)
    {
        Transform at = parent != null ? parent.transform : null;
        foreach (string name in path.Split('/'))
        {
            Transform next = at != null ? at.Find(name) : null;
            if (next == null)
            {
                GameObject go = new GameObject(name);
                if (at != null)
                {
                    go.layer = at.gameObject.layer;
                    go.transform.SetParent(at, false);
                }
                next = go.transform;
            }
            at = next;
        }
        at.gameObject.SetActive(active);
        return at.gameObject;
    }

    public static T Add<T>(string path, GameObject parent = null, bool active = true) where T : Component
    {
        GameObject go = Obj(path, parent, active);
        T c = go.GetComponent<T>();
        return c != null ? c : go.AddComponent<T>();
    }

    public static UILabel Label(string path, GameObject parent, string text = "")
    {
        UILabel label = Add<UILabel>(path, parent);
        label.text = text;
        return label;
    }

    /// <summary>A dressed player model at bodyPath: a body with its five part materials, and hair and glasses mounts.</summary>
    public static PlayerPartsController PartsModel(GameObject go, string bodyPath)
    {
        PlayerPartsController parts = go.AddComponent<PlayerPartsController>();
        parts.partsMaterials = new Material[0];
        parts.playerModel = Obj(bodyPath, go);
        parts.playerModel.AddComponent<SkinnedMeshRenderer>().sharedMaterials = new[] { new Material(), new Material(), new Material(), new Material(), new Material() };
        parts.headItemPosition = Obj(bodyPath + "/Head", go);
        parts.glassesPosition = Obj(bodyPath + "/Head/Glasses", go);
        return parts;
    }

    /// <summary>A button whose onClick calls method on target, passing param when the method takes one.</summary>
    public static GameObject Button(string path, GameObject parent, MonoBehaviour target, string method, Object param = null, bool active = true)
    {
        UIButton button = Add<UIButton>(path, parent, active);
        EventDelegate del = new EventDelegate(target, method);
        if (del.parameters.Length > 0)
            del.parameters[0].obj = param != null ? param : button.gameObject;
        button.onClick.Add(del);
        return button.gameObject;
    }
}
