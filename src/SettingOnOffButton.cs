/*
 * Toggles one stored on/off setting (music, sound effects or vibration) and shows its state as
 * text and a tint. Settings default to on when nothing is stored. Clicking flips the stored value,
 * refreshes the label, then updates the sound manager for music or effects. OnEnable redraws from
 * the stored value, so the button matches it whenever shown.
 */
using UnityEngine;
using Assets.Scripts.Sound;
using Assets.Scripts.Util;

public class SettingOnOffButton : MonoBehaviour
{
    /// <summary>
    /// Chooses both the preference key toggled and which label and sound call are used.
    /// </summary>
    public PrefsKeys settingOnOffType;
    bool isOn;
    bool newState;

    public void OnSettingOnOffButton()
    {
        // Reads the stored value with a default of true and flips it, so the first click on a
        // fresh install turns the setting off.
        isOn = !Prefs.GetBoolean(settingOnOffType, true);
        newState = isOn;
        Prefs.SetBoolean(settingOnOffType, isOn);

        UpdateButton(false);

        switch (settingOnOffType)
        {
            case PrefsKeys.SettingBGM:
                
                SoundManager.Instance.SetEnableBGM(newState);
                
                break;
            
            case PrefsKeys.SettingSFX:

                SoundManager.Instance.SetEnableSFX(newState);
                // Plays a button sound right after the effects setting changes.
                SoundManager.Instance.PlaySFX("sys_button", 0f, false, 0f);
                
                break;
            
            // Vibrate only stores the flag and relabels; no other system is told here.
            case PrefsKeys.Vibrate:
                break;
        }
    }

    void OnEnable()
    {
        UpdateButton(true);
    }

    public void UpdateButton(bool isOpen)
    {
        // Reads the stored value again rather than trusting a field, so the display always matches
        // what was saved.
        isOn = Prefs.GetBoolean(settingOnOffType, true);

        string desc;

        if (isOn)
        {
            if (settingOnOffType == PrefsKeys.SettingBGM)
                desc = StringDatabase.GetString("UI_BGM") + " " + StringDatabase.GetString("UI_SettingOn");
            else if (settingOnOffType == PrefsKeys.SettingSFX)
                desc = StringDatabase.GetString("UI_SFX") + " " + StringDatabase.GetString("UI_SettingOn");
            else if (settingOnOffType == PrefsKeys.Vibrate)
                desc = StringDatabase.GetString("UI_Vibrate") + " " + StringDatabase.GetString("UI_SettingOn");
            else
                desc = string.Empty;

            // On state tints the child sprite with channel values 0, 202, 255 (alpha 224); off
            // uses grey 116, 116, 116.
            GetComponentInChildren<UISprite>().color = Assets.Scripts.Util.FMUtil.ColorPercentFromBinary(0, 202, 255, 224);
        }
        else
        {
            if (settingOnOffType == PrefsKeys.SettingBGM)
                desc = StringDatabase.GetString("UI_BGM") + " " + StringDatabase.GetString("UI_SettingOff");
            else if (settingOnOffType == PrefsKeys.SettingSFX)
                desc = StringDatabase.GetString("UI_SFX") + " " + StringDatabase.GetString("UI_SettingOff");
            else if (settingOnOffType == PrefsKeys.Vibrate)
                desc = StringDatabase.GetString("UI_Vibrate") + " " + StringDatabase.GetString("UI_SettingOff");
            else
                desc = string.Empty;

            GetComponentInChildren<UISprite>().color = Assets.Scripts.Util.FMUtil.ColorPercentFromBinary(116, 116, 116, 224);
        }

        GetComponentInChildren<UILabel>().text = desc;
    }
}
