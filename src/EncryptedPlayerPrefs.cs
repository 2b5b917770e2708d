// The game's protected PlayerPrefs: each value is stored with an MD5 check; a value whose check fails reads as absent.
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class EncryptedPlayerPrefs
{
    /// <summary>The secret the checks are made with (set by Prefs.Initialize).</summary>
    public static string[] keys;

    /// <summary>
    /// Hashes key, value and every entry of keys joined with no separator, as uppercase hex.
    /// Changing keys makes every stored value read as absent.
    /// </summary>
    static string Check(string key, string value)
    {
        string secret = keys == null ? string.Empty : string.Join("", keys);
        return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(key + value + secret)));
    }

    public static bool HasKey(string key)
    {
        // A key that was never set fails here, because the stored check is empty while the
        // recomputed one is 32 hex characters. A value changed outside this class fails as well.
        return PlayerPrefs.GetString(key + "_chk", string.Empty) == Check(key, PlayerPrefs.GetString(key, string.Empty));
    }

    public static string GetString(string key, string defaultValue = "")
    {
        return HasKey(key) ? PlayerPrefs.GetString(key, string.Empty) : defaultValue;
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
        // The value and its check are written together; writing only one would make the key read
        // as absent.
        PlayerPrefs.SetString(key + "_chk", Check(key, value));
    }

    public static int GetInt(string key, int defaultValue = 0)
    {
        int value;
        // A missing or failed key gives null, which TryParse rejects, so defaultValue is returned.
        return int.TryParse(GetString(key, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
    }

    public static void SetInt(string key, int value)
    {
        SetString(key, value.ToString(CultureInfo.InvariantCulture));
    }

    public static float GetFloat(string key, float defaultValue = 0f)
    {
        float value;
        return float.TryParse(GetString(key, null), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
    }

    public static void SetFloat(string key, float value)
    {
        // The "R" round-trip format makes GetFloat read back the same float.
        SetString(key, value.ToString("R", CultureInfo.InvariantCulture));
    }

    public static void DeleteKey(string key)
    {
        PlayerPrefs.DeleteKey(key);
        // Both the value and its check are removed.
        PlayerPrefs.DeleteKey(key + "_chk");
    }
}
