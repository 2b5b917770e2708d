/*
 * Holds the game's static configuration in one lazily created shared instance. LoadData parses the
 * bundled JSON resource Data/data and passes it to the string table. It copies the "init" section
 * into scalar fields and fills the per-table dictionaries and lists, which the level and lookup
 * helpers then read. Initialize empties those collections so a later LoadData can refill them;
 * since most tables use Dictionary.Add, loading twice without Initialize in between throws on the
 * first repeated key. Several helpers assume the keys run as consecutive integers.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using LitJson;
using Assets.Scripts.Util;

public class GameDataBase{

    /// <summary>
    /// Keyed by each row's own "index" field, as are the stage group, level, shop and package
    /// tables below.
    /// </summary>
    public Dictionary<int, StageData> stageDatase= new Dictionary<int, StageData>();
    public Dictionary<int, StageGroupData> stageGroupDatase = new Dictionary<int, StageGroupData>();
    /// <summary>
    /// One list per player part type; Start, HairColor and Body never get an entry, so looking them
    /// up here throws.
    /// </summary>
    public Dictionary<PlayerPartsType, List<ItemData>> itemdatas = new Dictionary<PlayerPartsType, List<ItemData>>();
    public Dictionary<int, LevelData> levelDatase = new Dictionary<int, LevelData>();
    public Dictionary<int, ShopData> shopDatase = new Dictionary<int, ShopData>();
    public Dictionary<int, PackageData> packageDatase = new Dictionary<int, PackageData>();
    /// <summary>
    /// Only the last SingleMiniData row read by LoadData survives here, and Initialize sets it to
    /// null.
    /// </summary>
    public SingleModeData singleMiniDatase = new SingleModeData();
    /// <summary>
    /// Keyed by row position in DailyMissionData (0, 1, 2, ...) rather than by any field in the
    /// row.
    /// </summary>
    public Dictionary<int, DailyRewardItemData> dailyRewardItemDatabase = new Dictionary<int, DailyRewardItemData>();
    public Dictionary<int, CrossMainBannerData> crossMainBannerDatas = new Dictionary<int, CrossMainBannerData>();
    public List<AchievementData> achievementDatase = new List<AchievementData>();
    public List<LeaderboardData> leaderboardDatase = new List<LeaderboardData>();

    public string marketUrl = string.Empty;
    public string moreGameURL = string.Empty;
    public string crossPromotionURL = string.Empty;

    public string admob_Android_Banner_Adx = string.Empty;
    public string admob_Android_Banner = string.Empty;
    public string admob_Android_Interstitial_Adx = string.Empty;
    public string admob_Android_Interstitial = string.Empty;
    public string admob_Android_Reward = string.Empty;

    public string admob_IOS_Banner_Adx = string.Empty;
    public string admob_IOS_Banner = string.Empty;
    public string admob_IOS_Interstitial_Adx = string.Empty;
    public string admob_IOS_Interstitial = string.Empty;
    public string admob_IOS_Reward = string.Empty;

    public string velrovoGameID = string.Empty;
    public string velrovoGameID_URL = string.Empty;

    public int timePerRewardVideo;
    public int rewardVideoPrice;
    public int rewardVideoFailPrice;
    public int interstitialAdGameCount;
    public int showReviewPopupStageClearIndex;
    public int multiEasyUnLockStageIndex;
    public int multiNormalUnLockStageIndex;
    public int multiHardUnLockStageIndex;
    public int shopMenuUnLockStageIndex;

    /// <summary>
    /// Created on first GetInstance call and kept for the life of the process; Initialize clears
    /// its data but never replaces the instance.
    /// </summary>
    private static GameDataBase _itemDataBase;

    public static GameDataBase GetInstance()
    {
        if( GameDataBase._itemDataBase == null )
        {
            GameDataBase._itemDataBase = new GameDataBase();
        }

        return GameDataBase._itemDataBase;
    }

    /// <summary>
    /// Empties the tables so LoadData can add the same keys again without an ArgumentException.
    /// itemdatas is not cleared here, but LoadData replaces each of its lists wholesale.
    /// </summary>
    public void Initialize()
    {
        this.stageDatase.Clear();
        this.stageGroupDatase.Clear();
        this.levelDatase.Clear();
        this.shopDatase.Clear();
        this.packageDatase.Clear();
        this.singleMiniDatase = null;
        this.dailyRewardItemDatabase.Clear();
        this.crossMainBannerDatas.Clear();
        this.achievementDatase.Clear();
        this.leaderboardDatase.Clear();
    }

    public void InitializeStringData( JsonData jsonData )
    {
        // A failed string table load is only logged; LoadData carries on reading the rest of the
        // data.
        if( !StringDatabase.Initialize( jsonData ) )
        {
            Debug.LogError( "Faild init StringDatabase." );
        }
        else
        {
            Debug.Log( "Complete load StringDatabase." );
        }
    }

    public void LoadData()
    {
        TextAsset jsonFile = (Resources.Load("Data/data") as TextAsset);
        JsonData jd = JsonMapper.ToObject(jsonFile.text);

        this.InitializeStringData( jd );

        this.marketUrl = (string)jd["init"]["googleStoreUrl"];
        // The device ad language is appended to the base URL, followed by a fixed "&screen=col"
        // parameter.
        this.crossPromotionURL = (string)jd["init"]["crossPromotionURL_AOS"] + Common.GetDeviceLangByAds() + "&screen=col";
        this.timePerRewardVideo = (int)jd["init"]["timePerRewardVideo"];
        this.rewardVideoPrice = (int)jd["init"]["rewardVideoPrice"];
        this.rewardVideoFailPrice = (int)jd["init"]["rewardVideoFailPrice"];
        this.interstitialAdGameCount = (int)jd["init"]["interstitialAdGameCount"];
        this.moreGameURL = (string)jd["init"]["moreGameURL"];
        this.admob_Android_Banner_Adx = (string)jd["init"]["admob_Android_Banner_Adx"];
        this.admob_Android_Interstitial_Adx = (string)jd["init"]["admob_Android_Interstitial_Adx"];
        this.admob_Android_Banner = (string)jd["init"]["admob_Android_Banner"];
        this.admob_Android_Interstitial = (string)jd["init"]["admob_Android_Interstitial"];
        this.admob_Android_Reward = (string)jd["init"]["admob_Android_Reward"];

        this.admob_IOS_Banner_Adx = (string)jd["init"]["admob_IOS_Banner_Adx"];
        this.admob_IOS_Interstitial_Adx = (string)jd["init"]["admob_IOS_Interstitial_Adx"];
        this.admob_IOS_Banner = (string)jd["init"]["admob_IOS_Banner"];
        this.admob_IOS_Interstitial = (string)jd["init"]["admob_IOS_Interstitial"];
        this.admob_IOS_Reward = (string)jd["init"]["admob_IOS_Reward"];

        // Stored in JSON as a number and kept here as its decimal text, e.g. 123 becomes "123".
        this.velrovoGameID = ((int)jd["init"]["velrovoGameID"]).ToString();
        this.velrovoGameID_URL = (string)jd["init"]["velrovoGameID_URL"];

        this.showReviewPopupStageClearIndex = (int)jd["init"]["showReviewPopupStageClearIndex"];
        this.multiEasyUnLockStageIndex = (int)jd["init"]["MultiEasyUnLockStageIndex"];
        this.multiNormalUnLockStageIndex = (int)jd["init"]["MultiNormalUnLockStageIndex"];
        this.multiHardUnLockStageIndex = (int)jd["init"]["MultiHardUnLockStageIndex"];
        this.shopMenuUnLockStageIndex = (int)jd["init"]["ShopMenuUnLockStageIndex"];

        JsonData addata = jd["StageData"];

        for( int i = 0; i < addata.Count; i++ )
        {
            StageData aitem = new StageData();
            JsonData jddata = addata[i];

            aitem.index = (int)jddata["index"];
            aitem.group = (int)jddata["group"];
            aitem.mapSceneName = (string)jddata["mapname"];
            aitem.rewardGold0 = (int)jddata["reward_gold0"];
            aitem.rewardGold1 = (int)jddata["reward_gold1"];
            aitem.rewardGold2 = (int)jddata["reward_gold2"];
            aitem.score0 = (int)jddata["score0"];
            aitem.score1 = (int)jddata["score1"];
            aitem.score2 = (int)jddata["score2"];
            aitem.rewardExp = (int)jddata["reward_exp"];
            aitem.limitBall = (int)jddata["limit_ball"];
            aitem.limitTime = (int)jddata["limit_time"];

            // Add throws if two rows share an index, so indices must be unique within the table.
            stageDatase.Add(aitem.index, aitem);
        }

        JsonData sgddata = jd["StageGroupData"];

        for( int i = 0; i < sgddata.Count; i++ )
        {
            StageGroupData sgditem = new StageGroupData();
            JsonData jddata = sgddata[i];

            sgditem.index = (int)jddata["index"];
            sgditem.groupName = (string)jddata["name"];
            sgditem.clearStarCount = (int)jddata["clear_count"];
            sgditem.flagName = (string)jddata["flag"];

            this.stageGroupDatase.Add(sgditem.index, sgditem);
        }

        JsonData amdata = jd["SingleMiniData"];

        // Each pass overwrites singleMiniDatase, so with three rows only the third is kept.
        for( int i = 0; i < amdata.Count; i++ )
        {    
            SingleModeData sditem = new SingleModeData();
            JsonData jddata = amdata[i];

            sditem.index = (int)jddata["index"];
            sditem.stagePrefName = (string)jddata["prefab"];
            sditem.distStart = (int)jddata["dist_start"];
            sditem.distEnd = (int)jddata["dist_end"];
            sditem.mapSceneName = (string)jddata["mapname"];
            sditem.limitBullet = (int)jddata["limit_bullet"];
            sditem.limitTime = (int)jddata["limit_time"];
            // Wind is stored in tenths: a JSON value of 25 becomes 2.5f and -10 becomes -1f.
            sditem.windMin = (int)jddata["wind_min"] / 10f;
            sditem.windMax = (int)jddata["wind_max"] / 10f;
            sditem.limitStage = (int)jddata["limit_stage"];

            this.singleMiniDatase = sditem;
        }

        // Walks every enum value from Start up to but not including SIZE, using each remaining
        // type's name as the JSON section key, e.g. a type named Top reads jd["Top"].
        for( PlayerPartsType itype = PlayerPartsType.Start ; itype < PlayerPartsType.SIZE ;++itype )
        {
            if( PlayerPartsType.Start == itype || PlayerPartsType.HairColor == itype ||
                PlayerPartsType.Body == itype )
            {
                continue;
            }
            JsonData ididata = jd[itype.ToString()];

            // Assigning instead of adding replaces any list left from an earlier load, which is
            // why Initialize need not clear itemdatas.
            this.itemdatas[itype] = new List<ItemData>();

            for( int i = 0; i < ididata.Count; i++ )
            {
                ItemData idi = new ItemData();
                JsonData jddata2 = ididata[i];
                idi.index = (int)jddata2["index"];
                idi.name = (string)jddata2["name"];
                idi.gold = (int)jddata2["gold"];
                idi.dia = (int)jddata2["dia"];
                idi.limitLevel = (int)jddata2["limitlevel"];
                idi.power = (int)jddata2["power"];
                idi.curved = (int)jddata2["curved"];
                idi.accuracy = (int)jddata2["accuracy"];

                // Any nonzero value counts as a package item, unlike "show" in the shop and
                // package rows, where only 1 means shown.
                idi.isPackage = (int)jddata2["isPackage"] == 0 ? false : true;

                this.itemdatas[itype].Add( idi );
            }
        }

        JsonData aldata = jd["LevelData"];

        for (int i = 0; i < aldata.Count; i++)
        {
            LevelData aitem = new LevelData();
            JsonData jddata = aldata[i];
            aitem.level = (int)jddata["index"];
            aitem.exp = (int)jddata["exp"];
            levelDatase.Add(aitem.level, aitem);
        }

        JsonData asdata = jd["ShopData"];

        for (int i = 0; i < asdata.Count; i++)
        {
            ShopData aitem = new ShopData();
            JsonData jddata = asdata[i];
            aitem.index = (int)jddata["index"];
            aitem.type = EnumUtil<ShopData.ChargeType>.Parse( (string)jddata["type"] );
            aitem.value = (int)jddata["value"];
            aitem.bonus = (int)jddata["bonus"];
            aitem.price = (int)jddata["price"];
            aitem.localPrice = (string)jddata["localPrice"];
            // Only exactly 1 shows the product; 0, 2 or any other value hides it.
            aitem.isShow = (int)jddata["show"] == 1 ? true : false;
            aitem.itemId = (string)jddata["item_id"];
            this.shopDatase.Add(aitem.index, aitem);
        }

        Debug.Log(jd.ToString());

        JsonData apdata = jd["PackageData"];

        for (int i = 0; i < apdata.Count; i++)
        {
            PackageData aitem = new PackageData();
            JsonData jddata = apdata[i];
            aitem.index = (int)jddata["index"];
            aitem.goldvalue = (int)jddata["goldvalue"];
            aitem.cashvalue = (int)jddata["cashvalue"];
            aitem.glassesvalue = (int)jddata["glassesvalue"];
            aitem.topvalue = (int)jddata["topvalue"];
            aitem.bottomvalue = (int)jddata["bottomvalue"];
            aitem.socksvalue = (int)jddata["socksvalue"];
            aitem.shoesvalue = (int)jddata["shoesvalue"];
            aitem.ballvalue = (int)jddata["ballvalue"];
            aitem.price = (int)jddata["price"];
            aitem.localPrice = (string)jddata["localPrice"];
            aitem.isShow = (int)jddata["show"] == 1 ? true : false;
            aitem.itemId = (string)jddata["item_id"];

            aitem.purchasePossibleCount = (int)jddata["purchasePossibleCount"];
            // Any nonzero value marks the package as non-consumable.
            aitem.isNonConsume = (int)jddata["isNonConsume"] == 0 ? false : true;
            this.packageDatase.Add(aitem.index, aitem);
        }

        JsonData adrimdata = jd["DailyMissionData"];
      
        for (int i = 0; i < adrimdata.Count; i++)
        {
            DailyRewardItemData aitem = new DailyRewardItemData();
            JsonData jddata = adrimdata[i];
            aitem.itemType = EnumUtil<RewardType>.Parse((string)jddata["itemType"]);
            aitem.value = (int)jddata["value"];
            // The position i is the key, so the order of rows in the JSON sets each reward's slot.
            this.dailyRewardItemDatabase.Add(i, aitem);
        }

        Debug.Log("Load start. (AchievementData)");
        JsonData jdadata = jd["AchievementData"];
        for (int i = 0; i < jdadata.Count; i++)
        {
            AchievementData data = new AchievementData();
            JsonData _jddata = jdadata[i];
            data.index = (int)_jddata["index"];
            data.name = (string)_jddata["name"];
            data.type = EnumUtil<SocialAchievementType>.Parse((string)_jddata["type"]);
            data.socialId = (string)_jddata["socialId"];
            data.iosCode = (string)_jddata["iosCode"];
            data.aosCode = (string)_jddata["aosCode"];
            data.completeValue = (int)_jddata["completeValue"];
            this.achievementDatase.Add(data);
        }
        Debug.Log("Load complete. (AchievementData)");

        Debug.Log("Load start. (LeaderboardData)");
        JsonData jdldata = jd["LeaderboardData"];
        for (int i = 0; i < jdldata.Count; i++)
        {
            LeaderboardData data = new LeaderboardData();
            JsonData _jddata = jdldata[i];
            data.index = (int)_jddata["index"];
            data.name = (string)_jddata["name"];
            data.iosCode = (string)_jddata["iosCode"];
            data.aosCode = (string)_jddata["aosCode"];
            this.leaderboardDatase.Add(data);
        }

        Debug.Log("Load complete. (LeaderboardData)");

        // Called last, after both the achievement and leaderboard lists have been filled.
        SocialManager.Instance.Initialize();

        Debug.Log("Load complete. (game data)");
    }

    /// <summary>
    /// Treats levelDatase[Count] as the top level, which holds only when level keys run 1..Count.
    /// With 30 levels keyed 1..30, it compares against levelDatase[30].level, so level 30 or higher
    /// returns true.
    /// </summary>
    public bool IsMaxLevel(int level)
    {
        bool ret = false;

        if (levelDatase[levelDatase.Count].level <= level)
        {
            ret = true;
        }

        return ret;
    }

    /// <summary>
    /// Subtracts the current level's "exp" threshold from the player's total: a threshold of 200
    /// and exp of 250 gives 50.
    /// </summary>
    public float DisplayExp(int level, int exp)
    {
        return exp - this.levelDatase[level].exp;
    }

    /// <summary>
    /// Returns the experience span of the current level. With thresholds 200 at level 3 and 350 at
    /// level 4, level 3 gives 150. At or past the last key (level &gt;= Count), it reuses the span
    /// between the last two levels instead of reading a nonexistent level + 1.
    /// </summary>
    public float DisplayNextExp(int level)
    {
        if (levelDatase.Count <= level)
        {
            return this.levelDatase[levelDatase.Count].exp - this.levelDatase[levelDatase.Count-1].exp;
        }

        return this.levelDatase[level + 1].exp - this.levelDatase[level].exp;
    }

    /// <summary>
    /// Linear search using 0..Count-1 as dictionary keys, so shop indices must run from 0 without
    /// gaps. Returns the first row whose item_id matches, or null if none does.
    /// </summary>
    public ShopData GetShopDataByItemID( string itemId )
    {
        for( int i = 0; i < this.shopDatase.Count; i++ )
        {
            if( this.shopDatase[i].itemId == itemId )
            {
                return this.shopDatase[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Same search as GetShopDataByItemID over the package table, with the same requirement that
    /// package indices run from 0 without gaps; returns null when nothing matches.
    /// </summary>
    public PackageData GetPackageDataByItemID( string itemId )
    {
        for( int i = 0; i < this.packageDatase.Count; i++ )
        {
            if( this.packageDatase[i].itemId == itemId )
            {
                return this.packageDatase[i];
            }
        }

        return null;
    }

    public ItemData[] GetItemDatasByPartstype( PlayerPartsType partsType )
    {
        // ToArray hands back a new array, so callers can't add to or remove from the stored list;
        // the ItemData objects themselves are shared.
        return this.itemdatas[partsType].ToArray();
    }
}
