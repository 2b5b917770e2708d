// The game's country code to flag texture name table.
using System.Collections.Generic;

public static class CountryCodeDatabase
{
    static Dictionary<string, string> flagNames;

    public static void Initialize()
    {
        if (flagNames != null)
            return;
        flagNames = new Dictionary<string, string>
        {
            { "UN", "United_Nations" }, { "KR", "Korea_South" }, { "US", "United_States" }, { "JP", "Japan" },
            { "CN", "China" }, { "GB", "United_Kingdom" }, { "DE", "Germany" }, { "FR", "France" },
            { "ES", "Spain" }, { "BR", "Brazil" }, { "IT", "Italy" }, { "CA", "Canada" }, { "RU", "Russia" },
        };
    }

    /// <summary>The flag texture name for the code; an unknown code gives the code itself.</summary>
    public static string GetNationalFlagName(string countryCode)
    {
        Initialize();
        string name;
        return countryCode != null && flagNames.TryGetValue(countryCode, out name) ? name : countryCode;
    }
}
