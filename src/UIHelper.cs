// The game's helper that replays NGUI tweens.
using UnityEngine;

public static class UIHelper
{
    /// <summary>Restarts the object's tweens forward from their start, its children's too when includeChildren.</summary>
    public static void ResetForwardTweener(GameObject go, bool includeChildren = false)
    {
        foreach (UITweener tweener in includeChildren ? go.GetComponentsInChildren<UITweener>(true) : go.GetComponents<UITweener>())
        {
            tweener.ResetToBeginning();
            tweener.PlayForward();
        }
    }
}
