// The game's easing curves and fixed addresses.
using System;

public static class EasingCurveCalc
{
    /// <summary>value is the progress 0..1.</summary>
    public static float easeOutSine(float start, float end, float value)
    {
        // value 0 gives start and 1 gives end. For start 0, end 10 and value 0.5, sin(π/4) ≈ 0.707
        // gives about 7.07.
        return (end - start) * (float)Math.Sin(value * Math.PI / 2) + start;
    }

    public static float easeInCubic(float start, float end, float value)
    {
        // For start 0, end 10 and value 0.5, the result is 10 × 0.125 = 1.25, a slow start.
        return (end - start) * value * value * value + start;
    }
}

public static class Defines
{
    public const string MyAgreementUrl = "https://example.com/terms";
}

public static class GameConstants
{
    public const string COUPANG_PURCHASE_URL = "https://example.com/purchase-terms";
}
