/*
 * Runs a five-step daily reward track plus a countdown to the next claim. Start and each claim
 * call CheckDateTime, which decides whether a midnight countdown runs. They then call Open, which
 * redraws all five slots from the saved claim date and count and caches the reward of the
 * claimable slot. Update ticks the countdown; at zero it calls Open again so the next slot can be
 * taken. OnRecvItem pays the reward Open cached.
 */
using System;
using UnityEngine;


public class DailyMissionController : MonoBehaviour
{
    /// <summary>
    /// Length of the cycle. Both dailyButtonContainers and the reward table must hold at least this
    /// many entries.
    /// </summary>
    public static int totalDailyCount = 5;

    public GameObject[] dailyButtonContainers;

    public UILabel remainTimmer;

    private RewardType nowRecvItem;

    private int nowRecvItemValue;

    private bool isCheckRemainTime;

    private DateTime checkDateTime = DateTime.MinValue;


    private void Start()
    {
        Time.timeScale = 1f;
        this.CheckDateTime();
        this.Open();
    }

    private void Update()
    {
        if (this.isCheckRemainTime)
        {
            this.UpdateRemainTime();
        }
    }

    private void UpdateRemainTime()
    {
        // The target is the coming midnight, so the span stays under a day and hours, minutes and
        // seconds cover it. For example, at 21:14:05 the label reads 02:45:55.
        TimeSpan timeSpan = checkDateTime - System.DateTime.Now;
        if (timeSpan.TotalSeconds <= 0)
        {
            this.isCheckRemainTime = false;
            this.remainTimmer.gameObject.SetActive(false);
            this.Open();
        }
        else
        {
            this.isCheckRemainTime = true;
            this.remainTimmer.text = string.Format(string.Concat(new string[]
            {
                    timeSpan.Hours.ToString("00"),
                    ":",
                    timeSpan.Minutes.ToString("00"),
                    ":",
                    timeSpan.Seconds.ToString("00")
            }), new object[0]);
            this.remainTimmer.gameObject.SetActive(true);
        }
    }

    public void Open()
    {
        // Counts calendar days and ignores time of day, so a claim at 23:59 followed by a check at
        // 00:01 gives 1.
        int daysSinceClaim = (DateTime.Now.Date - Common.mainUserInfo.dailyRewardItemDate.Date).Days;
        // After all five slots are taken, the cycle restarts at slot 0 on a later day. On the same
        // day the count stays 5, no slot matches it, and all five show as cleared.
        if (daysSinceClaim > 0 && Common.mainUserInfo.dailyRewardItemContCount == DailyMissionController.totalDailyCount)
        {
            Common.mainUserInfo.dailyRewardItemContCount = 0;
        }
        for (int i = 0; i < DailyMissionController.totalDailyCount; i++)
        {
            DailyRewardItemData dailyRewardItemData = GameDataBase.GetInstance().dailyRewardItemDatabase[i];
            if (dailyRewardItemData.itemType == RewardType.Gold)
            {
                this.dailyButtonContainers[i].transform.Find("GoldLabel/CoinSprite").GetComponent<UISprite>().spriteName = "coin";
            }
            else if (dailyRewardItemData.itemType == RewardType.Dia)
            {
                this.dailyButtonContainers[i].transform.Find("GoldLabel/CoinSprite").GetComponent<UISprite>().spriteName = "cash";
            }
            // Every slot is first reset to the default day colour, with a value label (1500 →
            // "1,500") and both overlays hidden. The checks below then switch on whatever applies.
            this.dailyButtonContainers[i].transform.Find("DayLabel").GetComponent<UILabel>().color = NGUIMath.HexToColor(4294967250u);
            this.dailyButtonContainers[i].transform.Find("GoldLabel").GetComponent<UILabel>().text = dailyRewardItemData.value.ToString("#,###");
            this.dailyButtonContainers[i].transform.Find("GetButton").gameObject.SetActive(false);
            this.dailyButtonContainers[i].transform.Find("Cleard").gameObject.SetActive(false);
            // The slot equal to the count is the next one. It gets a Get button and caches its
            // reward only if the last claim fell on an earlier day.
            if (i == Common.mainUserInfo.dailyRewardItemContCount)
            {
                if (daysSinceClaim <= 0)
                {
                    this.dailyButtonContainers[i].transform.Find("GetButton").gameObject.SetActive(false);
                    this.dailyButtonContainers[i].transform.Find("Cleard").gameObject.SetActive(false);
                }
                else
                {
                    this.nowRecvItem = dailyRewardItemData.itemType;
                    this.nowRecvItemValue = dailyRewardItemData.value;
                    this.dailyButtonContainers[i].transform.Find("GetButton").gameObject.SetActive(true);
                    this.dailyButtonContainers[i].transform.Find("Cleard").gameObject.SetActive(false);
                }
            }
            else if (i < Common.mainUserInfo.dailyRewardItemContCount)
            {
                // Slots below the count are already claimed and get the cleared overlay and a
                // second label colour. Slots above the count stay plain.
                this.dailyButtonContainers[i].transform.Find("Cleard").gameObject.SetActive(true);
                this.dailyButtonContainers[i].transform.Find("DayLabel").GetComponent<UILabel>().color = NGUIMath.HexToColor(4293722367u);
            }
        }
        base.gameObject.SetActive(true);
    }

    public void OnRecvItem()
    {
        SoundManager.Instance.PlaySFX("sys_button", 0f, false, 0f);
        // Stamping now and raising the count before redrawing makes Open see a same-day claim, so
        // this slot turns cleared and no button shows.
        Common.mainUserInfo.dailyRewardItemDate = DateTime.Now;
        Common.mainUserInfo.dailyRewardItemContCount++;
        string currencyName = string.Empty;
        if (this.nowRecvItem == RewardType.Gold)
        {
            Common.mainUserInfo.SetUserGold(this.nowRecvItemValue, "DailyReward_Coin");
            currencyName = StringDatabase.GetString("UI_Gold");
        }
        else if (this.nowRecvItem == RewardType.Dia)
        {
            Common.mainUserInfo.SetUserCash(this.nowRecvItemValue, "DailyReward_Coin");
            currencyName = StringDatabase.GetString("UI_Cash");
        }
        MainLobbyManager._instance.UpdateGoldCashMenu();
        this.CheckDateTime();
        this.Open();
        DialogController.CreateDialog(LocalizationText.GetLocalizeTextByKey("UI_DialogTitleMessage"), string.Format(LocalizationText.GetLocalizeTextByKey("UI_DailyRewardDesc"), currencyName, this.nowRecvItemValue), DialogController.DialogType.CONFIRM, null, null, false, string.Empty, false);
    }

    private void CheckDateTime()
    {
        this.isCheckRemainTime = false;
        int daysSinceClaim = (DateTime.Now.Date - Common.mainUserInfo.dailyRewardItemDate.Date).Days;
        if (0 >= daysSinceClaim)
        {
            // Rolls the claim time to the start of the next day. For example, 14:25:30 becomes
            // next-day 14:25:30, then 00:25:30, then 00:00:30, and finally 00:00:00.
            this.checkDateTime = Common.mainUserInfo.dailyRewardItemDate.AddDays(1.0);
            this.checkDateTime = this.checkDateTime.AddHours(this.checkDateTime.Hour * -1);
            this.checkDateTime = this.checkDateTime.AddMinutes(this.checkDateTime.Minute * -1);
            this.checkDateTime = this.checkDateTime.AddSeconds(this.checkDateTime.Second * -1);
            this.isCheckRemainTime = true;
        }
        else
        {
            this.isCheckRemainTime = false;
            this.remainTimmer.gameObject.SetActive(false);
        }
    }
}
