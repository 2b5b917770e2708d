using System;
using UnityEngine;

/// <summary>
/// <para>
/// 서버에 저장되는 유저 데이터
/// </para>
/// </summary>
[Serializable]
public class UserInfo
{
    /// <summary>
    /// <para>경험치</para>
    /// </summary>
    public int expValue;

    /// <summary>
    /// 레벨 단위
    /// </summary>
    public int level = 1;

    /// <summary>
    /// <para>스테이지 별</para>
    /// </summary>
    public int[] stageStars = new int[Common.maxStageCount];

    /// <summary>
    /// <para>현재 진행중인 스테이지</para>
    /// </summary>
    public int currentStageIndex;
    
    /// <summary>
    /// Win count
    /// </summary>
    public int winCount;

    /// <summary>
    /// Lose count
    /// </summary>
    public int loseCount;

    /// <summary>
    /// Multi Easy win count
    /// </summary>
    public int multiEasyWinCount;
    
    /// <summary>
    /// Multi normal win count
    /// </summary>
    public int multiNormalWinCount;
    
    /// <summary>
    /// Multi hard win count
    /// </summary>
    public int multiHardWinCount;
    
    /// <summary>
    /// Multi crazy win count
    /// </summary>
    public int multiCrazyWinCount;

    /// <summary>
    /// Multi hell win count
    /// </summary>
    public int multiHellWinCount;

    /// <summary>
    /// Achievement complete first score
    /// </summary>
    public bool achievementFirstScore = false;

    /// <summary>
    /// Achievement complete first miss
    /// </summary>
    public bool achievementFirstMiss = false;

    #region Resources

    /// <summary>
    /// 유저 소지 골드
    /// </summary>
    public int gold;

    /// <summary>
    /// 유저 소지 다이아
    /// </summary>
    public int cash;

    #endregion
    
    #region Language
    public string countryCode = "UN";

    #endregion

    #region Ad I-value

    /// <summary>
    /// 유저가 리워드 동영상 광고를 보여준 마지막 시간
    /// </summary>
    public Int64 showRewardVideoTime;

    #endregion

    #region Save to Server I-value

    /// <summary>
    /// <para>사용자의 마지막 데이터 저장 시간</para>
    /// </summary>
    public Int64 saveDate;

    #endregion

    #region IAP I-value

    /// <summary>
    /// <para>광고 제거 상품을 구매하였는가?</para>
    /// </summary>
    public bool isNoAdPurchased = false;

    #endregion

    #region DailyReward 변수들

    /// <summary>
    /// <para>일일 보상 주기. 매일 가지고 있으면 매일을 획득, 한개라도 비면 다시 1일차부터 시작</para>
    /// </summary>
    public int dailyRewardItemContCount;

    /// <summary>
    /// <para>당일 일일보상 받았는지 체크, 당일 이전에 데이터가 있다면 이미 받은거임</para>
    /// </summary>
    public DateTime dailyRewardItemDate = DateTime.MinValue;

    #endregion

    #region 유저 계정

    /// <summary>
    /// <para>유저의 고유한 Facebook UUID</para>
    /// </summary>
    public string userUUID = string.Empty;

    #endregion
    
    #region Resources

    /// <summary>
    /// <para>Supported UUID</para>
    /// </summary>
    public string userSuppotUUID = string.Empty;

    /// <summary>
    /// <para>IAP product - packages</para>
    /// </summary>
    public bool[] package = new bool[Common.maxItemCount];

    #endregion

    #region Item 변수들

    /// <summary>
    /// <para>파츠별로 소유중인 아이템의 목록</para>
    /// </summary>
    public int[] haveItems = new int[(int)PlayerPartsType.Max];

    /// <summary>
    /// <para>현재 플레이어에게 장착되어진 파츠의 목록</para>
    /// </summary>
    public int[] equipItemIndexs = new int[(int)PlayerPartsType.Max];

    #endregion

    public int powerAbility
    {
        get
        {
            int totalPower = 0;

            PlayerPartsType partsType;

            // Parts with no entry in itemdatas add nothing. For the others, the equipped index
            // must be a valid position in that part's item list.
            for (partsType = PlayerPartsType.Start; partsType < PlayerPartsType.Max; partsType++)
            {
                if (GameDataBase.GetInstance().itemdatas.ContainsKey(partsType))
                {
                    // Reading this getter can write data: an equipped Glasses index of 12 or more
                    // is reset to 11, item 11 is marked as owned, and everything is saved before
                    // the stats are added up.
                    if (partsType == PlayerPartsType.Glasses && equipItemIndexs[(int)partsType] >= 12)
                    {
                        equipItemIndexs[(int)partsType] = 11;
                        // Same bit-setting trick as in BuyParts, fixed to bit 11. The net effect
                        // is that only bit 11 is set.
                        int installBit1 = (haveItems[(int)partsType] >> 11) | 1;
                        haveItems[(int)partsType] = (haveItems[(int)partsType] | installBit1 << 11);

                        this.SaveData();
                    }

                    ItemData itemdata = GameDataBase.GetInstance().GetItemDatasByPartstype(partsType)[equipItemIndexs[(int)partsType]];

                    totalPower += itemdata.power;
                }
            }
            return totalPower;
        }
    }

    public int curvedAbility
    {
        get
        {
            int totalCurved = 0;

            PlayerPartsType partsType;

            for (partsType = PlayerPartsType.Start; partsType < PlayerPartsType.Max; partsType++)
            {
                if (GameDataBase.GetInstance().itemdatas.ContainsKey(partsType))
                {
                    // Unlike powerAbility, no Glasses index adjustment is done here. The equipped
                    // index is used as stored.
                    ItemData itemdata = GameDataBase.GetInstance().GetItemDatasByPartstype(partsType)[equipItemIndexs[(int)partsType]];

                    totalCurved += itemdata.curved;
                }
            }
            return totalCurved;
        }
    }

    public int accuracyAbility
    {
        get
        {
            int totalAccuracy = 0;

            PlayerPartsType partsType;

            for (partsType = PlayerPartsType.Start; partsType < PlayerPartsType.Max; partsType++)
            {
                if (GameDataBase.GetInstance().itemdatas.ContainsKey(partsType))
                {
                    ItemData itemdata = GameDataBase.GetInstance().GetItemDatasByPartstype(partsType)[equipItemIndexs[(int)partsType]];

                    totalAccuracy += itemdata.accuracy;
                }
            }
            return totalAccuracy;
        }
    }

    #region Init

    /// <summary>
    /// 변수를 초기화 한다
    /// </summary>
    private void Init()
    {
        for (int i = 0; i < Common.maxStageCount; i++)
        {
            this.stageStars[i] = 0;
        }
        
        for (int i = 0; i < (int)PlayerPartsType.Max; i++)
        {
            this.haveItems[i] = 0;
            this.equipItemIndexs[i] = 0;

            // Every part starts with item 0 owned and equipped. Each call saves, so Init saves
            // once per part and once more at the end.
            this.BuyParts((PlayerPartsType)i, 0);
        }
        
        userSuppotUUID = PlatformToolsManager.Instance.GetDeviceUUID();
        this.gold = Common.initAddGoldPerUser;
        this.cash = Common.initAddDiaPerUser;

        SaveData();
    }

    #endregion

    #region LoadData, SaveData

    /// <summary>
    /// <para>유저의 데이터를 불러온다</para>
    /// </summary>
    public void LoadData()
    {
        string userInfoDataString = EncryptedPlayerPrefs.GetString("Userinfo", string.Empty);

        // No stored string is treated as a first run, so defaults and starting gold and cash are
        // written.
        if (userInfoDataString == string.Empty)
        {
            Init();
        }
        else
        {
            Common.mainUserInfo = Serializer.Deserialize<UserInfo>(userInfoDataString);
            if (Common.mainUserInfo.userSuppotUUID == string.Empty)
            {
                Common.mainUserInfo.userSuppotUUID = PlatformToolsManager.Instance.GetDeviceUUID();
            }
        }
        Debug.Log("Load complete. (userinfo)");
    }

    /// <summary>
    /// <para>유저의 데이터를 저장한다</para>
    /// </summary>
    public void SaveData()
    {
        // Serializes Common.mainUserInfo under the "Userinfo" key, which LoadData reads back.
        string userInfoString = Serializer.ObjectToStringSerialize(Common.mainUserInfo);
        EncryptedPlayerPrefs.SetString("Userinfo", userInfoString);

        Debug.Log("Save complete. (userinfo)");
    }

    #endregion

    #region SaveDateTime, GetSaveDateTime

    public void SetSaveDateTime(DateTime setDateTime)
    {
        // Stored with ToBinary so that FromBinary restores the DateTimeKind. This only sets the
        // field and does not save it.
        Common.mainUserInfo.saveDate = setDateTime.ToBinary();
    }

    public DateTime GetSaveDateTime()
    {
        // The default 0 reads back as DateTime.MinValue, meaning the time was never set. A local
        // time's binary form is negative and reads back as that time.
        if (Common.mainUserInfo.saveDate == 0)
        {
            return DateTime.MinValue;
        }
        else
        {
            return DateTime.FromBinary(Common.mainUserInfo.saveDate);
        }
    }

    #endregion

    #region SetMultiPlayResultCount

    /// <summary>
    /// Multi result count
    /// </summary>
    /// <param name="isWin">is win bool val</param>
    public void MultiPlayResultCount(bool isWin)
    {
        if (isWin)
        {
            // Each call adds one to exactly one of the two counters and then saves.
            this.winCount = ++this.winCount;
        }
        else
        {
            this.loseCount = ++this.loseCount;
        }

        this.SaveData();
    }

    #endregion


    #region SetUserStar

    /// <summary>
    /// <para>유저의 스테이지 스타 갯수를 설정한다</para>
    /// <para>기록보다 낮은 수치 클리어시 데이터 변화 X</para>
    /// </summary>
    /// <param name="starCount">획득한 스타 갯수</param>
    public void SetUserStar(int stageIndex, int starCount)
    {
        // Keeps the best star count for the stage, so a lower result leaves it unchanged. It saves
        // either way.
        if (this.stageStars[stageIndex] < starCount)
        {
            this.stageStars[stageIndex] = starCount;
        }

        this.SaveData();
    }

    public void ClearStage()
    {
        // Moves progress to the next stage index and saves.
        this.currentStageIndex = ++this.currentStageIndex;

        this.SaveData();
    }

    /// <summary>
    /// <para>스테이지의 별 개수를 반환한다</para>
    /// </summary>
    /// <param name="stageIndex"></param>
    /// <returns></returns>
    public int GetUserStar(int stageIndex)
    {
        return this.stageStars[stageIndex];
    }

    /// <summary>
    /// <para>특정 스테이지 그룹의 획득 별 개수</para>
    /// </summary>
    /// <param name="groupIndex">그룹 인덱스</param>
    public int GetGroupStars(int groupIndex)
    {
        // Returns -1 for a group index past the last stage group.
        if (groupIndex >= GameDataBase.GetInstance().stageGroupDatase.Count)
        {
            return -1;
        }

        int groupStars = 0;
        for (int i = 0; i < Common.maxStageCountPerGroup; i++)
        {
            // Stages are stored flat, group by group. With 5 stages per group, group 2 sums
            // stageStars[10] to stageStars[14].
            groupStars += this.stageStars[i + (groupIndex * Common.maxStageCountPerGroup)];
        }

        return groupStars;
    }
    #endregion

    #region BuyPartes, IsHaveItem, EquipPartsToPlayer, GetEquipPartsIndex

    /// <summary>
    /// <para>파츠를 구매하고, 곧 바로 장착한다.</para>
    /// </summary>
    /// <param name="partsType">파츠 종류</param>
    /// <param name="itemIndex">아이템 인덱스</param>
    public void BuyParts(PlayerPartsType partsType, int itemIndex)
    {
        // Sets only bit itemIndex of the part's ownership mask and leaves the other bits
        // unchanged. For example, with mask 0b0101 and index 1, (0b0101>>1)|1 is 0b11, shifting
        // that left by 1 gives 0b110, and OR-ing with the mask gives 0b0111. The index must be
        // 0..31, since C# masks an int shift count to 5 bits.
        int installBit = (this.haveItems[(int)partsType] >> itemIndex) | 1;
        this.haveItems[(int)partsType] = (this.haveItems[(int)partsType] | installBit << itemIndex);

        // Buying also equips the item. BuyPackageParts only marks ownership.
        this.EquipPartsToPlayer(partsType, itemIndex);

        this.SaveData();
    }

    /// <summary>
    /// <para>패키지 파츠를 구매합니다.</para>
    /// </summary>
    /// <param name="partsType">파츠 종류</param>
    /// <param name="itemIndex">아이템 인덱스</param>
    public void BuyPackageParts(PlayerPartsType partsType, int itemIndex)
    {
        // Marks ownership only and leaves the equipped part unchanged.
        int installBit = (this.haveItems[(int)partsType] >> itemIndex) | 1;
        this.haveItems[(int)partsType] = (this.haveItems[(int)partsType] | installBit << itemIndex);

        this.SaveData();
    }

    /// <summary>
    /// <para>해당 아이템을 가지고 있는지 확인.</para>
    /// </summary>
    /// <param name="partType">아이템의 파츠 종류</param>
    /// <param name="itemIndex">파츠 인덱스</param>
    /// <returns></returns>
    public bool IsHaveItem(PlayerPartsType partType, int itemIndex)
    {
        // Ownership is bit itemIndex of the part's mask. Item 0 of every part is set by Init.
        int returnvalue = this.haveItems[(int)partType] >> itemIndex;

        return (returnvalue & 1) == 1;
    }

    /// <summary>
    /// <para>파츠를 장착한다</para>
    /// </summary>
    /// <param name="partType">장착하려는 파츠 타입</param>
    /// <param name="itemIndex">장착하려는 파츠 인덱스</param>
    public void EquipPartsToPlayer(PlayerPartsType partType, int itemIndex)
    {
        this.equipItemIndexs[(int)partType] = itemIndex;

        this.SaveData();
    }

    /// <summary>
    /// <para>파츠 타입을 알려주면 장착 되어 있는 파츠의 인덱스를 반환한다.</para>
    /// </summary>
    /// <param name="partType">요청하는 파츠 타입</param>
    /// <returns></returns>
    public int GetEquipPartsIndex(PlayerPartsType partType)
    {
        return this.equipItemIndexs[(int)partType];
    }

    #endregion

    #region set, Get Gold

    /// <summary>
    /// <para>유저의 골드를 변경한다</para>
    /// </summary>
    /// <param name="addGold">추가/감소 수치</param>
    public void SetUserGold(int addGold, string actionLabel)
    {
        this.gold += addGold;

        // Spending more than the balance leaves gold at 0 rather than going negative.
        if (this.gold < 0)
        {
            this.gold = 0;
        }

        if (addGold < 0)
        {
            addGold *= -1;
        }

        SaveData();
    }

    /// <summary>
    /// <para>유저의 다이아몬드를 변경한다</para>
    /// </summary>
    /// <param name="addCash">추가/감소 수치</param>
    public void SetUserCash(int addCash, string actionLabel)
    {
        this.cash += addCash;

        // The cash balance is floored at 0 in the same way as gold.
        if (this.cash < 0)
        {
            this.cash = 0;
        }

        if (addCash < 0)
        {
            addCash *= -1;
        }

        SaveData();
    }

    /// <summary>
    /// <para>유저의 다이아몬드 수치를 반환한다.</para>
    /// </summary>
    /// <returns></returns>
    public int GetUserCash()
    {
        return this.cash;
    }

    /// <summary>
    /// <para>유저의 골드 수치를 반환한다.</para>
    /// </summary>
    /// <returns></returns>
    public int GetUserCoin()
    {
        return this.gold;
    }

    #endregion

    #region SetAdPurchased

    /// <summary>
    /// <para>광고 제거 산품 구매 형태 True</para>
    /// </summary>
    public void SetNoAdPurchased()
    {
        this.isNoAdPurchased = true;

        SaveData();
    }

    #endregion

    #region SetShowRewardVideoTime / GetShowRewardVideoTime

    /// <summary>
    ///  마지막으로 리워드 비디오 광고를 본 시간
    /// </summary>
    /// <param name="setDateTime"></param>
    public void SetShowRewardVideoTime(DateTime setDateTime)
    {
        // Only sets the field. The value is written on the next SaveData.
        Common.mainUserInfo.showRewardVideoTime = setDateTime.ToBinary();
    }

    public DateTime GetShowRewardVideoTime()
    {
        // The default 0 means no reward video has been recorded and reads as MinValue.
        if (Common.mainUserInfo.showRewardVideoTime == 0)
        {
            return DateTime.MinValue;
        }
        else
        {
            return DateTime.FromBinary(Common.mainUserInfo.showRewardVideoTime);
        }
    }

    #endregion
}
