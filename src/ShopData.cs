using UnityEngine;
using Assets.Scripts.Util;
using uAdPopup;

public class ShopData
{
    public enum ChargeType
    {
        _Dia,
        _Gold,
        _Size
    }

    public int index;
    public ChargeType type;

    /// <summary>
    /// Charge Gold amount or Charge Dia amount
    /// </summary>
    public int value;

    /// <summary>
    /// Bonus percentage. If value = 10 and bonus = 50, totalValue = 15
    /// </summary>
    public int bonus;

    /// <summary>
    /// Charge Price
    /// </summary>
    public int price;


    public bool isShow;

    public string localPrice = string.Empty;
    public string itemId = string.Empty;

    /// <summary>
    /// total amount = value + value * bonus / 100
    /// </summary>
    public int totalValue
    {
        // value*bonus/100 is integer division, so the fraction is dropped before FloorToInt. For
        // example, value 15 with bonus 50 gives 15 + 7 = 22. value*bonus must fit in an int.
        get { return value + Mathf.FloorToInt(value*bonus/100); }
    } 

    public int bonusValue
    {
        // Uses the same truncation as totalValue, so totalValue always equals value + bonusValue.
        get { return Mathf.FloorToInt(value * bonus/100); }
    }
}
