/*
 * Upgrades whichever item the weapons screen last chose. It reads WeaponInterface.weapon and the
 * kind in WeaponInterface.PayId, and shows the next level's stone and gold price. A paid upgrade
 * saves the new level, plays an effect, and refreshes the weapons screen's stats and the total
 * power. Closing it flags the weapons screen to redo its buttons on its next Update.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// The upgrade of the item chosen on the weapons screen (MainUI.WeaponLvupface). A level costs
/// weaponstone + level * addweaponstone weapon stones and money + level * addmoney gold; the
/// levelled stats are the row's base + per-level amount x level with the c2-c4 tier bonuses.
/// </summary>
public class WeaponLvUpFace : MonoBehaviour
{
    public static WeaponLvUpFace self;
    public Transform Shengji;//升级特效
    public Transform L0;
    public Text WStone;//锻造石数量
    public Text Level;
    public Text NeedStone;
    public Text NeedMoney;
    public GameObject MaxLevelImg;
    public const int MaxLevel = 20;

    void OnEnable()
    {
        self = this;
        UpdateWStone();
    }

    public void UpdateWStone()
    {
        HatData item = WeaponInterface.weapon;
        int level = Loading.ReadLevel(item.name);
        WStone.text = GoodsManager.WeaponStone.ToString();
        Level.text = level.ToString();
        // The price grows by a step each level: with weaponstone 10, addweaponstone 5 and the item
        // at level 2, the next level needs 10 + 2 * 5 = 20 stones.
        NeedStone.text = (item.weaponstone + level * item.addweaponstone).ToString();
        NeedMoney.text = (item.money + level * item.addmoney).ToString();
        MaxLevelImg.SetActive(level >= MaxLevel);
    }

    public void ButtLvUp()
    {
        HatData item = WeaponInterface.weapon;
        int level = Loading.ReadLevel(item.name);
        if (level >= MaxLevel)
        {
            return;
        }
        int stone = item.weaponstone + level * item.addweaponstone;
        if (GoodsManager.WeaponStone < stone)
        {
            PopWindow.Tips = "锻造石不足！进行战斗可获得锻造石";
            PopWindow.PayPoint = -1;
            UIManager.Self.PopWindow.SetActive(true);
            return;
        }
        // Stones are checked first but taken only after UseGold returns true, so a failed gold
        // payment leaves the stones untouched.
        if (!TopInterface.self.UseGold(item.money + level * item.addmoney, item.id, level + 1, 33, "3_" + item.id + "_" + (level + 1) + "_0_" + FigureInterface.AtmLevel + "_-9999"))
        {
            return;
        }
        GoodsManager.Instances.UseGoods(GoodsName.WeaponStone, stone);
        // The level is saved before UpdateWStone and the stat refresh, so both show the new level
        // and the following level's price.
        Loading.SaveLevel(item.name, level + 1);
        Transform LVUP = Instantiate(Shengji, Shengji.position, Quaternion.identity) as Transform;
        LVUP.SetParent(L0);
        LVUP.localPosition = Vector3.zero;
        LVUP.localScale = Vector3.one;
        LVUP.gameObject.SetActive(true);
        LVUP.FindChild("Image").GetComponent<Image>().DOFade(0, 1).OnComplete(() =>
        {
            Destroy(LVUP.gameObject);
        });
        UpdateWStone();
        switch (WeaponInterface.PayId)
        {
            case 1: WeaponInterface.self.UpdateHat(); break;
            case 2: WeaponInterface.self.UpdateClothes(); break;
            case 3: WeaponInterface.self.UpdateShoes(); break;
            default: WeaponInterface.self.UpdateData(); break;
        }
        MainUI.self.SetBigPower();
    }

    public void Exit()
    {
        gameObject.SetActive(false);
        WeaponInterface.isUpdate = true;
    }
}
