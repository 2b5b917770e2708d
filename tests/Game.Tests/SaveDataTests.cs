/*
 * Checks that values written through Prefs and UserInfo survive a reload of PlayerPrefs, and that
 * a protected value changed outside Prefs reads as its default.
 */
using System;
using UnityEngine;
using Xunit;

public class SaveDataTests
{
    [Fact]
    public void SettingsAndProfileSurviveARestart()
    {
        TestHost.Fresh();
        Prefs.Initialize();
        Prefs.SetBoolean(PrefsKeys.SettingBGM, false);
        Common.mainUserInfo = new UserInfo();
        Common.mainUserInfo.LoadData();
        Assert.Equal(Common.initAddGoldPerUser, Common.mainUserInfo.gold);
        Common.mainUserInfo.gold = 1234;
        DateTime local = DateTime.Now;
        Common.mainUserInfo.SetSaveDateTime(local);
        Common.mainUserInfo.SetShowRewardVideoTime(local);
        Common.mainUserInfo.SaveData();

        // ReloadPlayerPrefs acts as a restart; Prefs.init is cleared so Initialize runs again, and
        // a new UserInfo has to load everything from storage.
        EngineHost.ReloadPlayerPrefs();
        Prefs.init = false;
        Prefs.Initialize();
        Common.mainUserInfo = new UserInfo();
        Common.mainUserInfo.LoadData();

        Assert.Equal(1234, Common.mainUserInfo.gold);
        Assert.Equal(local, Common.mainUserInfo.GetSaveDateTime());
        Assert.Equal(local, Common.mainUserInfo.GetShowRewardVideoTime());
        Assert.False(Prefs.GetBoolean(PrefsKeys.SettingBGM, true));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ATamperedProtectedValueReadsAsAbsent()
    {
        TestHost.Fresh();
        Prefs.Initialize();
        Prefs.SetInt(PrefsKeys.ReviewPopupShowCount, 2);
        // Overwriting the stored value directly through PlayerPrefs under the same key makes
        // Prefs.GetInt fall back to the default 0 rather than return 2 or 9.
        PlayerPrefs.SetString(PrefsKeys.ReviewPopupShowCount.ToString(), "9");

        Assert.Equal(0, Prefs.GetInt(PrefsKeys.ReviewPopupShowCount, 0));
        // An absent key reads as an empty string.
        Assert.Equal("", EncryptedPlayerPrefs.GetString("Missing"));
    }
}
