using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The weapons and outfit screen (MainUI.WeaponFace) for the hero in atm: its six weapons and its
/// three hats, clothes and shoes. PayId says which kind is chosen (0 weapon, 1 hat, 2 clothes,
/// 3 shoes) and weapon holds the chosen item; it is bought at the price its row gives and equipped
/// through RolesManager and the HatID, ClothesID and ShoesID prefs.
/// </summary>
public class WeaponInterface : MonoBehaviour
{
    public static WeaponInterface self;
    public static bool isUpdate;
    public static ATMData atm = new ATMData();
    public static HatData weapon = new HatData();
    public static bool isSpecialGiftBox;
    public static int PayId;//0武器 1帽子 2衣服 3鞋子
    public static int isEquippedNum;//装备中的武器
    public static int select;//选中的武器
    public GameObject RecommendW;//推荐武器
    public int selecth;
    public int selectc;
    public int selects;

    public Text Name;
    public Text Level;
    public Text Attack;
    public Text Hp;
    public Text Price;
    public GameObject BtnBuy;
    public GameObject BtnEquip;
    public GameObject Equipped;
    public GameObject BtnLvUp;

    void OnEnable()
    {
        self = this;
        atm = FigureInterface.atm;
        isEquippedNum = RolesManager.Instances.QueryRole_WeaponID(atm.name);
        selecth = Mathf.Max(0, RolesManager.Instances.QueryRole_HatID(atm.name));
        selectc = Mathf.Max(0, RolesManager.Instances.QueryRole_ClothesID(atm.name));
        selects = Mathf.Max(0, RolesManager.Instances.QueryRole_ShoesID(atm.name));
        // The recommended weapon is offered while the hero's last weapon is not bought.
        RecommendW.SetActive(!Loading.ReadisBuy(atm.weapon[5].name));
        SelectWeapon(isEquippedNum);
    }

    void Update()
    {
        if (isUpdate)
        {
            isUpdate = false;
            UpdateBtn();
        }
    }

    /// <summary>
    /// The recommended weapon's button buys it as the hero screen's does.
    /// </summary>
    public void BuyRecommend()
    {
        FigureInterface.self.BtnBuyRecom();
        RecommendW.SetActive(!Loading.ReadisBuy(atm.weapon[5].name));
    }

    public void SelectWeapon(int num)
    {
        PayId = 0;
        select = num;
        UpdateData();
    }

    public void SelectHat(int num)
    {
        PayId = 1;
        selecth = num;
        UpdateHat();
    }

    public void SelectClothes(int num)
    {
        PayId = 2;
        selectc = num;
        UpdateClothes();
    }

    public void SelectShoes(int num)
    {
        PayId = 3;
        selects = num;
        UpdateShoes();
    }

    /// <summary>
    /// The chosen item's index in its kind, and the pref that holds the equipped one.
    /// </summary>
    int Selected()
    {
        switch (PayId)
        {
            case 1: return selecth;
            case 2: return selectc;
            case 3: return selects;
            default: return select;
        }
    }

    int EquippedNum()
    {
        switch (PayId)
        {
            case 1: return RolesManager.Instances.QueryRole_HatID(atm.name);
            case 2: return RolesManager.Instances.QueryRole_ClothesID(atm.name);
            case 3: return RolesManager.Instances.QueryRole_ShoesID(atm.name);
            default: return isEquippedNum;
        }
    }

    public void UpdateData()
    {
        weapon = atm.weapon[select];
        Show(WeaponData.CalculateWeaponsAttribute(weapon));
    }

    public void UpdateHat()
    {
        weapon = atm.hat[selecth];
        Show(HatData.CalculateHatAttribute(weapon));
    }

    public void UpdateClothes()
    {
        weapon = atm.clothes[selectc];
        Show(HatData.CalculateHatAttribute(weapon));
    }

    public void UpdateShoes()
    {
        weapon = atm.shoes[selects];
        Show(HatData.CalculateHatAttribute(weapon));
    }

    void Show(HatData attribute)
    {
        Name.text = weapon.name;
        Level.text = Loading.ReadLevel(weapon.name).ToString();
        Attack.text = attribute.attack.ToString();
        Hp.text = attribute.hp.ToString();
        UpdateBtn();
    }

    /// <summary>
    /// Buy while the chosen item is not owned, equip while it is owned and not worn.
    /// </summary>
    public void UpdateBtn()
    {
        bool bought = Loading.ReadisBuy(weapon.name);
        bool equipped = bought && EquippedNum() == Selected();
        BtnBuy.SetActive(!bought);
        BtnEquip.SetActive(bought && !equipped);
        Equipped.SetActive(equipped);
        BtnLvUp.SetActive(bought);
        Price.text = weapon.diamond > 0 ? weapon.diamond + "钻石" : weapon.money + "金币";
    }

    public void ButtBuy()
    {
        if (Loading.ReadisBuy(weapon.name))
        {
            return;
        }
        string playdata = "3_" + weapon.id + "_0_0_" + FigureInterface.AtmLevel + "_-9999";
        bool paid = weapon.diamond > 0
            ? TopInterface.self.UseDiamond(weapon.diamond, weapon.id, -9999, 3, playdata)
            : TopInterface.self.UseGold(weapon.money, weapon.id, -9999, 3, playdata);
        if (paid)
        {
            Loading.SaveIsBuy(weapon.name, true);
            UpdateBtn();
        }
    }

    public void ButtEquip()
    {
        if (!Loading.ReadisBuy(weapon.name))
        {
            return;
        }
        switch (PayId)
        {
            case 0:
                RolesManager.Instances.EquipWeapon(atm.name, select);
                isEquippedNum = select;
                break;
            case 1:
                PlayerPrefs.SetInt(atm.name + "HatID", selecth);
                break;
            case 2:
                PlayerPrefs.SetInt(atm.name + "ClothesID", selectc);
                break;
            case 3:
                PlayerPrefs.SetInt(atm.name + "ShoesID", selects);
                break;
        }
        UpdateBtn();
        MainUI.self.SetBigPower();
    }

    /// <summary>
    /// Opens the upgrade of the chosen item.
    /// </summary>
    public void ButtLvUp()
    {
        MainUI.self.WeaponLvupface.SetActive(true);
    }
}
