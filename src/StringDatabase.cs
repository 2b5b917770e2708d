/*
 * Loads localized strings from JSON into a static key-to-text dictionary and looks them up by key,
 * turning escaped "\n" sequences into real line breaks. Each initializer reads the "languageData"
 * array and, for every entry, stores the game's default-language column under its StrKey, falling
 * back to the English column when that read throws. GetStringOrOrgString depends on an initializer
 * having run and returns the key itself until then, while GetString reads a separate
 * LocalizationText table. StageData and StageGroupData are plain field holders that nothing here
 * fills.
 */
using UnityEngine;
using System;
using LitJson;
using System.Collections.Generic;

public class StageData
{
    public int index;
    public int group;
    public string mapSceneName;
    public int score0;
    public int score1;
    public int score2;
    public int rewardGold0;
    public int rewardGold1;
    public int rewardGold2;
    public int rewardExp;
    public int limitBall;
    public int limitTime;
}

public class StageGroupData
{
    public int index;
    public string groupName;
    public int clearStarCount;
    public string flagName;
}


public class StringDatabase : MonoBehaviour {

    /// <summary>
    /// ID / Value
    /// </summary>
    static Dictionary<string, string> languages;

    /// <summary>
    /// Sentinel used by GetStringOrOrgString; a stored translation equal to this text is also
    /// treated as missing.
    /// </summary>
    public static string NOT_FOUND_STRING { get { return "[STRING]"; } }

    public static bool Initialize()
    {
        // Each call replaces the dictionary, so entries from an earlier load are dropped.
        languages = new Dictionary<string, string>();
        var textAsset = Common.ResourceLoad("Data/data", FileType.json, true) as TextAsset;
        var jsonData = JsonMapper.ToObject(textAsset.text);
        jsonData = jsonData["languageData"];

        Debug.Log(string.Format("Start LanguageData. Total Count [{0}] (Data/LanguageData)", jsonData.Count));

        for (var i = 0; i < jsonData.Count; ++i)
        {
            try
            {
                // A repeated StrKey overwrites the earlier entry; if the English read also throws,
                // the exception escapes Initialize.
                languages[(string)(jsonData[i]["StrKey"])] = (string)(jsonData[i][GameManager.Instance.defalutLanguage.ToString()]);
            }
            catch (Exception)
            {
                languages[(string)(jsonData[i]["StrKey"])] = (string)(jsonData[i][LanguageType.English.ToString()]);
            }
        }

        Debug.Log(string.Format("Complete LanguageData. Total Count [{0}] (Data/LanguageData).", jsonData.Count));

        return true;
    }

    /// <summary>
    /// Same load as the parameterless overload, but from JSON the caller has already parsed.
    /// </summary>
    public static bool Initialize(JsonData data)
    {
        languages = new Dictionary<string, string>();
        data = data["languageData"];

        Debug.Log(string.Format("Start LanguageData. Total Count [{0}] (Data/LanguageData)", data.Count));

        for (var i = 0; i < data.Count; ++i)
        {
            try
            {
                languages[(string)(data[i]["StrKey"])] = (string)(data[i][GameManager.Instance.defalutLanguage.ToString()]);
            }
            catch (Exception)
            {
                languages[(string)(data[i]["StrKey"])] = (string)(data[i][LanguageType.English.ToString()]);
            }
        }

        Debug.Log(string.Format("Complete LanguageData. Total Count [{0}] (Data/LanguageData).", data.Count));

        return true;
    }

    public static string GetString(string strKey)
    {
        var str = string.Empty;

        // An unknown key yields an empty string, not the sentinel.
        if (LocalizationText.dictionary.ContainsKey(strKey))
        {
            str = LocalizationText.GetLocalizeTextByKey(strKey);
        }

        return str.Replace("\\n", "\n");
    }

    public static string GetStringOrOrgString(string strKey)
    {
        var str = NOT_FOUND_STRING;

        if (languages != null && languages.ContainsKey(strKey))
        {
            str = languages[strKey];
        }

        // For example, a key absent from the dictionary keeps the sentinel and is returned
        // unchanged.
        if (str == NOT_FOUND_STRING)
        {
            return strKey;
        }

        return str.Replace("\\n", "\n");
    }

    void Start () {
	
	}
	
	void Update () {
	
	}
}
