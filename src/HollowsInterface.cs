using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The armament fusion screen (MainUI.HollowsFace): the pieces of the Equipment table, whose
/// stats every hero gets while they are owned. Piece i is upgraded with the coloured stones of
/// colour i (purple, blue, red, green, yellow), level x 5 stones a level.
/// </summary>
public class HollowsInterface : MonoBehaviour
{
    public static HollowsInterface self;
    public GameObject BuyStonePanel;//购买宝石
    public Text Name;
    public Text Level;
    public Text Attribute;
    public Text NeedStone;
    public Text[] StoneNum;//紫 蓝 红 绿 黄
    public GameObject BtnLvUp;
    public GameObject NotHave;
    public const int MaxLevel = 20;
    int select;

    /// <summary>
    /// The order must match Count: Stones[i] is the goods whose stock Count(i) reads and ButtLvUp
    /// spends.
    /// </summary>
    static readonly GoodsName[] Stones = { GoodsName.PurpleS, GoodsName.BlueS, GoodsName.RedS, GoodsName.GreenS, GoodsName.YellowS };

    void OnEnable()
    {
        self = this;
        SelectHollows(select);
    }

    /// <summary>
    /// Colours 0 to 3 read purple, blue, red and green stock. Any other value, 4 included, reads
    /// yellow.
    /// </summary>
    static int Count(int colour)
    {
        switch (colour)
        {
            case 0: return GoodsManager.PurpleStone;
            case 1: return GoodsManager.BlueStone;
            case 2: return GoodsManager.RedStone;
            case 3: return GoodsManager.GreenStone;
            default: return GoodsManager.YellowStone;
        }
    }

    /// <summary>
    /// num is also used as the stone colour, so ButtLvUp's Stones[select] throws past 4.
    /// </summary>
    public void SelectHollows(int num)
    {
        select = num;
        EquipmentData piece = Loading.equipment[num];
        int level = Loading.ReadLevel(piece.name);
        Name.text = piece.name;
        Level.text = level.ToString();
        Attribute.text = "生命+" + piece.hp + " 魔法+" + piece.mp + " 攻击+" + piece.attack;
        // The next level costs level x 5 stones: level 3 needs 15, and level 0 needs none.
        NeedStone.text = (level * 5).ToString();
        bool owned = Loading.ReadisBuy(piece.name);
        // This is the same owned-and-below-MaxLevel test that ButtLvUp repeats before it spends.
        BtnLvUp.SetActive(owned && level < MaxLevel);
        NotHave.SetActive(!owned);
        UpdateStone();
    }

    public void UpdateStone()
    {
        for (int i = 0; i < StoneNum.Length; i++)
        {
            StoneNum[i].text = Count(i).ToString();
        }
    }

    public void ButtLvUp()
    {
        EquipmentData piece = Loading.equipment[select];
        int level = Loading.ReadLevel(piece.name);
        if (!Loading.ReadisBuy(piece.name) || level >= MaxLevel)
        {
            return;
        }
        // With too few stones, the buy panel opens and nothing is spent.
        if (Count(select) < level * 5)
        {
            BuyStonePanel.SetActive(true);
            return;
        }
        // Stones are spent before the level is saved. SelectHollows then redraws the cost and
        // counts for the new level.
        GoodsManager.Instances.UseGoods(Stones[select], level * 5);
        Loading.SaveLevel(piece.name, level + 1);
        SelectHollows(select);
        MainUI.self.SetBigPower();
    }
}
