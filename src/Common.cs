// The game's shared state, tuning values and small helpers.
using System.Globalization;
using UnityEngine;

public static class Common
{
    public static UserInfo mainUserInfo;
    public static UserInfo rivalUserInfo;
    public static StageData currentStageData;
    public static GamePlayMode gamePlayMode;
    public static ScenePosition currentScene;
    public static bool isGDPRCountry;
    public static bool isMultiAIStart;
    public static string userCountryCode = "UN";

    // Two stage groups of five stages are in the data; the saved star array leaves room for four groups.
    public const int maxStageCountPerGroup = 5;
    public const int maxStageCount = 20;
    public const int maxItemCount = 10;

    // Versus tiers 0..4: the prize, and the share of it the house keeps.
    public static int[] multiPrize = { 1000, 3000, 10000, 30000, 100000 };
    public static float[] multiPrizeRentalFee = { 0.1f, 0.1f, 0.1f, 0.1f, 0.1f };
    public static float multiAIWaitingTime = 5f;

    // 0xRRGGBBAA
    public static uint[] hairColors = { 0x3B2314FF, 0x000000FF, 0x8D4A1FFF, 0xE6C36BFF, 0xB5332EFF, 0xFFFFFFFF, 0x2F6FD0FF, 0x3FA34DFF };
    public static uint[] skinColors = { 0xFFE0C4FF, 0xF6C9A0FF, 0xE8B58AFF, 0xD29A6CFF, 0xB37A4CFF, 0x8D5A3BFF, 0x6B4226FF, 0x4A2C17FF };
    public static int hairColorChangeCost = 500;
    public static bool isHairColorChangeCoin = true;
    public static int skinColorChangeCost = 5;
    public static bool isSkinColorChangeCoin = false;

    public static int initAddGoldPerUser = 3000;
    public static int initAddDiaPerUser = 30;
    public static int minigameAddGoldValue = 2;
    public static int randomShowPackageProbability = 30;
    public static int stageClearBonusCoinReward = 2;

    public static int stageContinueCashValue = 10;
    public static int stageContinueAddBall = 3;
    public static int stageContinueAddTime = 30;
    public static int ad_stageContinueAddBall = 2;
    public static int ad_stageContinueAddTime = 20;

    /// <summary>Loads from Resources; the file type and flag only matter for a build's own loaders. Null when missing.</summary>
    public static Object ResourceLoad(string path, FileType type = FileType.prefab, bool flag = false)
    {
        return Resources.Load(path);
    }

    public static int GetMultiPlayBettingPrice(int multiIndex)
    {
        return multiPrize[multiIndex] / 2;
    }

    /// <summary>The language chosen in the settings, else the device's.</summary>
    public static LanguageType GetSystemLanguage()
    {
        Prefs.Initialize();
        LanguageType language;
        string saved = Prefs.GetString(PrefsKeys.Language, string.Empty);
        if (System.Enum.TryParse(saved, out language) && language != LanguageType.Size)
            return language;
        return GetDeviceLang();
    }

    public static LanguageType GetDeviceLang()
    {
        return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ko" ? LanguageType.Korean : LanguageType.English;
    }

    public static string GetDeviceLangByAds()
    {
        string code = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
        return code == "ko" ? "kr" : code;
    }

    /// <summary>Sets userCountryCode from the current culture's region ("UN" when there is none).</summary>
    public static string GetCountryCode()
    {
        userCountryCode = "UN";
        try
        {
            string code = new RegionInfo(CultureInfo.CurrentCulture.Name).TwoLetterISORegionName;
            if (code.Length == 2 && code != "IV")
                userCountryCode = code;
        }
        catch (System.ArgumentException) { }
        return userCountryCode;
    }

    /// <summary>Patch files under an "/Encrypt" folder are stored encrypted.</summary>
    public static bool IsEncryptDir(string path)
    {
        return path.Contains("/Encrypt");
    }
}
