/*
 * One daily reward entry: its currency and amount.
 */
using UnityEngine;


public class DailyRewardItemData
{
    public RewardType itemType;

    public int value;
}
