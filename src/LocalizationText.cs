// The game's string table: the languageData array of Resources "Data/data", a column per LanguageType.
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public static class LocalizationText
{
    static Dictionary<string, string> texts;

    /// <summary>Loaded on first use when InitText has not run.</summary>
    public static Dictionary<string, string> dictionary
    {
        get
        {
            if (texts == null)
                InitText();
            return texts;
        }
    }

    public static void InitText()
    {
        texts = Load(Common.GetSystemLanguage());
    }

    /// <summary>The text for key, or the key itself when unknown.</summary>
    public static string GetLocalizeTextByKey(string key)
    {
        string text;
        return dictionary.TryGetValue(key, out text) ? text.Replace("\\n", "\n") : key;
    }

    /// <summary>Reads the language's column, English where it is missing or not a string.</summary>
    public static Dictionary<string, string> Load(LanguageType language)
    {
        var table = new Dictionary<string, string>();
        TextAsset asset = Resources.Load("Data/data") as TextAsset;
        if (asset == null)
            return table;

        JsonData rows = JsonMapper.ToObject(asset.text)["languageData"];
        string column = language.ToString();
        for (int i = 0; i < rows.Count; i++)
        {
            JsonData row = rows[i];
            bool hasColumn = ClientUtil.JsonDataContainsKey(row, column) && row[column] != null && row[column].IsString;
            table[(string)row["StrKey"]] = (string)row[hasColumn ? column : LanguageType.English.ToString()];
        }
        return table;
    }
}

/// <summary>The intro scene's strings, read from the same table.</summary>
public static class LocalStringDatabase
{
    static Dictionary<string, string> texts = new Dictionary<string, string>();

    public static void Initialize(LanguageType language)
    {
        texts = LocalizationText.Load(language);
    }

    public static string GetString(string key)
    {
        string text;
        return texts.TryGetValue(key, out text) ? text.Replace("\\n", "\n") : key;
    }
}
