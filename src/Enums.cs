// The game's own enums (values fixed by the callers: see shared/DESIGN.md "Decisions on names").

public enum GamePlayMode
{
    Single_Stage = 0, Career = 0, Story = 0, SinglePlay = 0,
    Single_Mini = 1,
    Multi_0 = 2, Multi_1 = 3, Multi_2 = 4, Multi_3 = 5, Multi_4 = 6,
    Multi_Mode_01 = 2, Multi_Easy = 2, Multi_Mode_06 = 6, Multi_Vs = 6,
    Size = 7,
    StageUnlimitMode, DoubleTimeGoalin, StageBossMission, StageZeroRange, StageFeverMode
}

public enum PlayerPartsType
{
    Start = 0, Glasses = 1, Body = 2, Skin = 2, Hair = 3, HairColor = 4,
    Top = 5, Bottom = 6, Socks = 7, Shoes = 8, Ball = 9, SIZE = 10, Max = 10
}

public enum DressupGroups { glasses = 1, body = 2, hair = 3, hairColor = 4, top = 5, bottom = 6, socks = 7, shoes = 8, ball = 9 }

public enum MainMenu { HOME = 0, STAGE = 1, MULTI = 2, SHOP = 3, SIZE = 4 }

public enum AddEventType { Gold = 0, Dia = 1, Ball = 2, Time = 3 }

/// <summary>The bonus amount of the AddEventType member of the same name.</summary>
public enum AddEventValue { Gold = 100, Dia = 5, Ball = 3, Time = 10 }

public enum BGMSound { INTRO = 0, LOBBY = 1, MULTI_RESULT = 2, MAX = 3 }

public enum SocialAchievementType
{
    StageStar, StageClear, EasyMultiWin, NormalMultiWin, HardMultiWin, CrazyMultiWin, HellMultiWin,
    FirstScore, FirstMiss, Size
}

public enum RewardType { Gold, Dia }

/// <summary>Basket points: the number after P is the score, the value the point panel index.</summary>
public enum Points { P10 = 0, P20 = 1, P30 = 2, Size = 3 }

/// <summary>One member per column of languageData; Size is the end marker.</summary>
public enum LanguageType { English, Korean, Size }

public enum FileType { prefab, json, psd, png, wav, mp3 }

public enum ScenePosition { Intro = 0, MainLobby = 1, InGame = 2 }

/// <summary>The names are the stored keys.</summary>
public enum PrefsKeys
{
    ApplyPrivate, ClientBundleVersion, FirstRunApp, IntroMove, is_GDPR_EU_Country, isAgreeGDPR, isFirstPlay,
    Language, NewSkill, NewUnit, NoticeBannerStopShowToday, PackageTodayNoShow, ReviewPopupShowCount,
    SettingBGM, SettingSFX, Vibrate, VoiceDataDownload
}
