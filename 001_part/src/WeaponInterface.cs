using UnityEngine;

/// <summary>
/// The weapons and outfit screen (MainUI.WeaponFace).
/// </summary>
public class WeaponInterface : MonoBehaviour
{
    public static WeaponInterface self;
    public static bool isUpdate;
    public static ATMData atm = new ATMData();
    public static WeaponData weapon = new WeaponData();
    public static bool isSpecialGiftBox;
    public static int PayId;//0武器 1帽子 2衣服 3鞋子
    public static int isEquippedNum;
    public static int select;
    public GameObject RecommendW;
    public int selecth;
    public int selectc;
    public int selects;

    public void UpdateBtn()
    {
    }

    public void UpdateData()
    {
    }

    public void UpdateHat()
    {
    }

    public void UpdateClothes()
    {
    }

    public void UpdateShoes()
    {
    }
}
