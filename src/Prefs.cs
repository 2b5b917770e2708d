/*
 * Wraps EncryptedPlayerPrefs so that stored settings are addressed by PrefsKeys enum names. It
 * also keeps two bit sets that record which units and which skills have already been shown.
 * Initialize must run first: it installs the key array and creates the two caches that IsNewUnit,
 * IsNewSkill and their setters use without null checks. Each flag set is split into 32-bit slots,
 * saved under the enum name followed by the slot number, and cached per slot after its first read.
 * Reset wipes all prefs but carries a few values across, and the notice banner helpers keep a
 * date-stamped list of banners hidden for the day.
 */
using UnityEngine;
using System.Collections.Generic;

public class Prefs
{
	/// <summary>
	/// Maps a slot number to the 32-bit unit mask last read or written, so each slot is read from
	/// storage only once.
	/// </summary>
	private static Dictionary<int, int> unitShowed;
	private static Dictionary<int, int> skillShowed;
	public static bool init = false;

    public static void Initialize()
    {
        // The guard turns repeat calls into no-ops, so the caches survive them.
        if (!init)
        {
            EncryptedPlayerPrefs.keys = new string[] { "KEY_PLACEHOLDER_1", "KEY_PLACEHOLDER_2", "KEY_PLACEHOLDER_3", "KEY_PLACEHOLDER_4", "KEY_PLACEHOLDER_5" };
            unitShowed = new Dictionary<int, int>();
            skillShowed = new Dictionary<int, int>();

            init = true;
        }
    }

	public static int GetInt(PrefsKeys key, int defaultValue = 0)
	{
		return EncryptedPlayerPrefs.GetInt(key.ToString(), defaultValue);
	}

	public static string GetString(PrefsKeys key, string defaultValue = "")
	{
		return EncryptedPlayerPrefs.GetString(key.ToString(), defaultValue);
	}

	public static float GetFloat(PrefsKeys key, float defaultValue = 0)
	{
		return EncryptedPlayerPrefs.GetFloat(key.ToString(), defaultValue);
	}

	public static bool GetBoolean(PrefsKeys key, bool defaultValue = false)
	{
		// A stored empty string counts as unset; otherwise the text is expected to be "True" or
		// "False", as SetBoolean writes it with bool.ToString.
		string value = EncryptedPlayerPrefs.GetString(key.ToString());
		if (value.Length > 0)
			return bool.Parse(value);

		// When the value is unset, the default is written back, so later reads parse it instead.
		EncryptedPlayerPrefs.SetString(key.ToString(), defaultValue.ToString());
		return defaultValue;
	}

	public static void SetInt(PrefsKeys key, int value)
	{
		EncryptedPlayerPrefs.SetInt(key.ToString(), value);
	}

	public static void SetString(PrefsKeys key, string value)
	{
		EncryptedPlayerPrefs.SetString(key.ToString(), value);
	}

	public static void SetFloat(PrefsKeys key, float value)
	{
		EncryptedPlayerPrefs.SetFloat(key.ToString(), value);
	}

	public static void SetBoolean(PrefsKeys key, bool value)
	{
		EncryptedPlayerPrefs.SetString(key.ToString(), value.ToString());
	}

	public static void Delete(PrefsKeys key)
	{
		EncryptedPlayerPrefs.DeleteKey(key.ToString());
	}

	/// <summary>
	/// Same read as GetInt with the default fixed at 0, so a version key that was never saved reads
	/// as 0.
	/// </summary>
	public static int GetClientDataVersion(PrefsKeys key)
	{
		return EncryptedPlayerPrefs.GetInt(key.ToString(), 0);
	}

	public static void SetClientDataVersion(PrefsKeys key, int version)
	{
		EncryptedPlayerPrefs.SetInt(key.ToString(), version);
	}
	
	
	public static bool IsNewUnit(int unitIndex)
	{
		int unitSizeInSlot = 32;
		int slotIndex = Mathf.FloorToInt(unitIndex / unitSizeInSlot);
		int shiftedBitCount = Mathf.FloorToInt(unitIndex % unitSizeInSlot);
		// A remainder of 0 is moved to 32. So indices 0, 32 and 64 use the top bit (1 << 31) of
		// slots 0, 1 and 2, while index 33 uses bit 0 of slot 1.
		if (shiftedBitCount == 0)
			shiftedBitCount = unitSizeInSlot;

		int unitResult;
		if (unitShowed.ContainsKey(slotIndex))
		{
			unitResult = unitShowed[slotIndex];
		}
		else
		{
			// A slot that was never saved defaults to -1, with all bits set, so every unit in it
			// counts as new until it is marked shown.
			unitResult = EncryptedPlayerPrefs.GetInt(string.Format("{0}{1}", PrefsKeys.NewUnit.ToString(), slotIndex), -1);
			unitShowed.Add(slotIndex, unitResult);
		}


		// Subtraction binds tighter than the shift, so this tests bit shiftedBitCount - 1.
		return (unitResult & (1 << shiftedBitCount - 1)) != 0;
	}

	public static void SetShowedUnit(int unitIndex)
	{
		// The XOR below toggles rather than clears, so it only runs while the bit is still set;
		// this return stops a shown unit from being flagged new again.
		if (!IsNewUnit(unitIndex))
			return;

		int unitSizeInSlot = 32;
		int slotIndex = Mathf.FloorToInt(unitIndex / unitSizeInSlot);
		int shiftedBitCount = Mathf.FloorToInt(unitIndex % unitSizeInSlot);
		if (shiftedBitCount == 0)
			shiftedBitCount = unitSizeInSlot;

		int unitResult;
		if (unitShowed.ContainsKey(slotIndex))
		{
			unitResult = unitShowed[slotIndex];
		}
		else
		{
			unitResult = EncryptedPlayerPrefs.GetInt(string.Format("{0}{1}", PrefsKeys.NewUnit.ToString(), slotIndex), 0);
			unitShowed.Add(slotIndex, unitResult);
		}

		// The bit is known to be set, so the toggle clears it; cache and storage are then updated
		// together so later reads agree.
		unitResult ^= (1 << shiftedBitCount - 1);
		unitShowed[slotIndex] = unitResult;
		EncryptedPlayerPrefs.SetInt(string.Format("{0}{1}", PrefsKeys.NewUnit.ToString(), slotIndex), unitResult);
	}


	/// <summary>
	/// Uses the same slot and bit mapping as IsNewUnit over a separate cache and key prefix; for
	/// example, skill 5 is bit 4 of slot 0.
	/// </summary>
	public static bool IsNewSkill(int skillIndex)
	{
		int unitSizeInSlot = 32;
		int slotIndex = Mathf.FloorToInt(skillIndex / unitSizeInSlot);
		int shiftedBitCount = Mathf.FloorToInt(skillIndex % unitSizeInSlot);
		if (shiftedBitCount == 0)
			shiftedBitCount = unitSizeInSlot;

		int skillResult;
		if (skillShowed.ContainsKey(slotIndex))
		{
			skillResult = skillShowed[slotIndex];
		}
		else
		{
			skillResult = EncryptedPlayerPrefs.GetInt(string.Format("{0}{1}", PrefsKeys.NewSkill.ToString(), slotIndex), -1);
			skillShowed.Add(slotIndex, skillResult);
		}

		return (skillResult & (1 << shiftedBitCount - 1)) != 0;
	}

	/// <summary>
	/// Mirrors SetShowedUnit for skills; the early return keeps the toggle from marking a seen
	/// skill as new again.
	/// </summary>
	public static void SetShowedSkill(int skillIndex)
	{
		if (!IsNewSkill(skillIndex))
			return;

		int unitSizeInSlot = 32;
		int slotIndex = Mathf.FloorToInt(skillIndex / unitSizeInSlot);
		int shiftedBitCount = Mathf.FloorToInt(skillIndex % unitSizeInSlot);
		if (shiftedBitCount == 0)
			shiftedBitCount = unitSizeInSlot;
		
		int skillResult;
		if (skillShowed.ContainsKey(slotIndex))
		{
			skillResult = skillShowed[slotIndex];
		}
		else
		{
			skillResult = EncryptedPlayerPrefs.GetInt(string.Format("{0}{1}", PrefsKeys.NewSkill.ToString(), slotIndex), 0);
			skillShowed.Add(slotIndex, skillResult);
		}
		
		skillResult ^= (1 << shiftedBitCount - 1);
		skillShowed[slotIndex] = skillResult;
		EncryptedPlayerPrefs.SetInt(string.Format("{0}{1}", PrefsKeys.NewSkill.ToString(), slotIndex), skillResult);
	}

    /// <summary>
    /// The stored value is the day as yyyyMMdd followed by comma-separated banner ids. A value
    /// without today's date is restarted from today before the id is appended, so ids from earlier
    /// days drop out.
    /// </summary>
    public static void AddNoticeBanerStopShowToday(int noticeBannerId)
    {
        string dateString = "";
        dateString = System.DateTime.Now.ToString("yyyyMMdd");
        string noticeBannerIdString = Prefs.GetString(PrefsKeys.NoticeBannerStopShowToday, dateString);
        if (noticeBannerIdString.IndexOf(dateString) == -1)
        {
            noticeBannerIdString = dateString;
        }
        noticeBannerIdString += string.Format(",{0}", noticeBannerId);
        Prefs.SetString(PrefsKeys.NoticeBannerStopShowToday, noticeBannerIdString);
    }

    /// <summary>
    /// Deletes the list when its first field, the stored day, is not today. An empty stored value
    /// splits into one empty field and is deleted too.
    /// </summary>
    public static void NoticeBanerStopShowTodayCheckDel()
    {
        string noticeBannerIdString = Prefs.GetString(PrefsKeys.NoticeBannerStopShowToday, string.Empty);
        string[] noticeBannerIdArr = noticeBannerIdString.Split(',');
        string now = System.DateTime.Now.ToString("yyyyMMdd");
        if (noticeBannerIdArr[0] != now)
        {
            Prefs.Delete(PrefsKeys.NoticeBannerStopShowToday);
        }
    }

	/// <summary>
	/// Reads the values to keep before PlayerPrefs.DeleteAll clears every stored key, then writes
	/// them back along with fixed FirstRunApp and IntroMove flags. The caches are renewed so old
	/// shown flags do not outlive the wipe.
	/// </summary>
	public static void Reset()
	{
		unitShowed = new Dictionary<int, int>();
		skillShowed = new Dictionary<int, int>();
		
		int voiceDataDownload = GetInt(PrefsKeys.VoiceDataDownload, 0);
		string bundleVersion = GetString(PrefsKeys.ClientBundleVersion, string.Empty);
        string language = GetString(PrefsKeys.Language, string.Empty);
		
		PlayerPrefs.DeleteAll();
		
		SetBoolean(PrefsKeys.FirstRunApp, false);
		SetBoolean(PrefsKeys.IntroMove, true);
		
		SetInt(PrefsKeys.VoiceDataDownload, voiceDataDownload);
		SetString(PrefsKeys.ClientBundleVersion, bundleVersion);
        SetString(PrefsKeys.Language, language);
	}
}
