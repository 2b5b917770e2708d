// The game's formatting and UI helpers.
using UnityEngine;

namespace Assets.Scripts.Util
{
    public static class FMUtil
    {
        public static string FormatComma(this int value)
        {
            return value.ToString("#,##0");
        }

        /// <summary>Replays every tween on the object and its children from the start after delay seconds.</summary>
        public static void ResetTweener(this GameObject go, float delay)
        {
            foreach (UITweener tweener in go.GetComponentsInChildren<UITweener>(true))
                tweener.delay = delay;
            UIHelper.ResetForwardTweener(go, true);
        }

        public static Color ColorPercentFromBinary(int r, int g, int b, int a)
        {
            return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
        }
    }
}
