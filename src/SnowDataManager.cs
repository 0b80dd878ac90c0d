/*
 * Keeps the gem system's shared state in statics: 27 definitions, the bag, five socket lists of
 * six entries with their summed bonuses, and the flags PackageManager's Update polls. Awake loads
 * the definitions, then rebuilds the bag and sockets from PlayerPrefs. For each saved id it copies
 * the definition and restores that gem's experience. setLevel turns totalExp into a level and
 * records in IsStoneLvUp whether the level changed. SoulStoneAbility acts only on that flag, so it
 * is meaningful right after setLevel on the same gem.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Summed bonuses for one equipment's sockets; critDamage collects the gems' hit values.
/// </summary>
public class SoulStone
{
    public int attack;
    public int crit;
    public int critDamage;
    public int hp;
    public int def;
    public int dodge;
    public int hp5s;
    public int mp5s;
    public int blood;
}

public class SnowDataManager : MonoBehaviour
{
    private static SnowDataManager instance;

    //数据初始化
    public static BlessData[] BlessGoods = new BlessData[27];//存放祝福石的所有数据
    public Sprite[] StonePicture;//石头图像
    public Sprite[] StoneName;//连接石头名图像
    public Sprite[] StoneLv;//石头等级图像
    public int[] StoneLvUpExp;//石头升级的经验数组值
    public static List<BlessData> PackageList = new List<BlessData>();//仓库数据
    /// <summary>
    /// One list per equipment with six socket entries, where null means an empty socket;
    /// TotalAbility reads exactly six.
    /// </summary>
    public static List<BlessData>[] ATM_List = new List<BlessData>[5];//每个装备的孔列表
    /// <summary>
    /// Entry k holds TotalAbility(ATM_List[k]), and EquipButton recomputes it when a socket
    /// changes.
    /// </summary>
    public static SoulStone[] AbilityIncreased = new SoulStone[5];//5件装备上宝石的总属性对应的数值

    // 仓库的实时更新 性能优化
    public static bool PackageClear = false;

    //仓库的实时更新，宝石的选中显示  优化
    public static bool ShowChoose = false;

    //替换科的实时更新 性能优化
    public static bool GrooveClear = false;

    //界面移动动画启动
    public static bool NewStoneMove = false;

    //宝石升级则重新设置
    public static bool IsStoneLvUp = false;

    /// <summary>
    /// Finds the scene instance once and caches it; the result is null if there is none.
    /// </summary>
    public static SnowDataManager getInstance()
    {
        if (instance == null)
            instance = FindObjectOfType(typeof(SnowDataManager)) as SnowDataManager;
        return instance;
    }

    void Awake()
    {
        // Ids 1 to 27 map to indices 0 to 26 here; both restore loops below rely on that mapping.
        BlessGoods = ReadData.LoadData(27);

        for (int j = 0; j < 5; j++)
            ATM_List[j] = new List<BlessData>();

        for (int j = 0; j < 5; j++)
            AbilityIncreased[j] = new SoulStone();

        // Saved ids are 1-based; an id of 0 or above 27 throws here. Only the id, exp and lock are
        // restored, and other stats come fresh from the definition. The list is static, so it is
        // emptied first when the scene is loaded again.
        PackageList.Clear();
        for (int i = 1; i <= PlayerPrefs.GetInt("PackageListCount"); i++)
        {
            PackageList.Add(CopyBlessGood(BlessGoods[PlayerPrefs.GetInt("zhufu_ID" + i) - 1]));
            PackageList[i - 1].totalExp = PlayerPrefs.GetInt("SoulStoneTotalExp" + i);
            if (PlayerPrefs.GetInt("SoulStoneIsLocked" + i, 0) == 0)
                PackageList[i - 1].isLocked = false;
            else
                PackageList[i - 1].isLocked = true;
        }


        // Each socket list gets six entries, keys 1 to 6. A missing key reads 0 and gives an empty
        // socket, so a first run starts with every socket null. Only the id and experience are
        // restored, so socketed gems start unlocked.
        for (int i = 1; i <= 6; i++)
        {
            if (PlayerPrefs.GetInt("dijialist" + i) == 0)
                ATM_List[0].Add(null);
            else
            {
                ATM_List[0].Add(CopyBlessGood(BlessGoods[PlayerPrefs.GetInt("dijialist" + i) - 1]));
                ATM_List[0][i - 1].totalExp = PlayerPrefs.GetInt("dijialistexp" + i);
            }

            if (PlayerPrefs.GetInt("tailuolist" + i) == 0)
                ATM_List[1].Add(null);
            else
            {
                ATM_List[1].Add(CopyBlessGood(BlessGoods[PlayerPrefs.GetInt("tailuolist" + i) - 1]));
                ATM_List[1][i - 1].totalExp = PlayerPrefs.GetInt("tailuolistexp" + i);
            }

            if (PlayerPrefs.GetInt("sailuolist" + i) == 0)
                ATM_List[2].Add(null);
            else
            {
                ATM_List[2].Add(CopyBlessGood(BlessGoods[PlayerPrefs.GetInt("sailuolist" + i) - 1]));
                ATM_List[2][i - 1].totalExp = PlayerPrefs.GetInt("sailuolistexp" + i);
            }

            if (PlayerPrefs.GetInt("yinhelist" + i) == 0)
                ATM_List[3].Add(null);
            else
            {
                ATM_List[3].Add(CopyBlessGood(BlessGoods[PlayerPrefs.GetInt("yinhelist" + i) - 1]));
                ATM_List[3][i - 1].totalExp = PlayerPrefs.GetInt("yinhelistexp" + i);
            }

            if (PlayerPrefs.GetInt("aikesilist" + i) == 0)
                ATM_List[4].Add(null);
            else
            {
                ATM_List[4].Add(CopyBlessGood(BlessGoods[PlayerPrefs.GetInt("aikesilist" + i) - 1]));
                ATM_List[4][i - 1].totalExp = PlayerPrefs.GetInt("aikesilistexp" + i);
            }

        }

        //初始化
        //初始化A5件装备属性上涨
        for (int i = 0; i < 5; i++)
            AbilityIncreased[i] = TotalAbility(ATM_List[i]);
    }

    //copy
    public static BlessData CopyBlessGood(BlessData blessdata)
    {
        //复制
        BlessData bd = new BlessData();

        // Copies field by field, so level changes made to a bag or socket copy never reach
        // BlessGoods, which SoulStoneAbility uses as the base.
        bd.id = blessdata.id;
        bd.name = blessdata.name;
        bd.color = blessdata.color;
        bd.exp = blessdata.exp;
        bd.money = blessdata.money;
        bd.attack = blessdata.attack;
        bd.crit = blessdata.crit;
        bd.hit = blessdata.hit;
        bd.hp = blessdata.hp;
        bd.def = blessdata.def;
        bd.dodge = blessdata.dodge;
        bd.hp5s = blessdata.hp5s;
        bd.mp5s = blessdata.mp5s;
        bd.blood = blessdata.blood;
        bd.lvup = blessdata.lvup;
        bd.isLocked = blessdata.isLocked;
        bd.SoulStoneLv = blessdata.SoulStoneLv;
        bd.totalExp = blessdata.totalExp;

        return bd;
    }

    public static SoulStone TotalAbility(List<BlessData> m_list)
    {
        // Sums the first six entries and skips nulls. crit, def and dodge are divided by 10 per
        // gem with integer division before adding. For example, two gems with crit 15 give 1 + 1 =
        // 2, not 3, and a value under 10 adds nothing.
        SoulStone blessdata = new SoulStone();

        for (int i = 0; i < 6; i++)
        {
            if (m_list[i] != null)
            {
                blessdata.attack += m_list[i].attack;
                blessdata.crit += m_list[i].crit / 10;
                blessdata.critDamage += m_list[i].hit;
                blessdata.hp += m_list[i].hp;
                blessdata.def += m_list[i].def / 10;
                blessdata.dodge += m_list[i].dodge / 10;
                blessdata.hp5s += m_list[i].hp5s;
                blessdata.mp5s += m_list[i].mp5s;
                blessdata.blood += m_list[i].blood;

            }
        }
        return blessdata;
    }

    //宝石升级后对灵魂宝石装备时属性的影响
    public static void SoulStoneAbility(BlessData obj)
    {
        // Only applies when the last setLevel call changed the level. The bonus for the new level
        // is added to the gem's base value from BlessGoods, so earlier levels are not counted again.
        if (SnowDataManager.IsStoneLvUp == true)
        {
            // Example: base attack 50, lvup 10 and new level 3 give 50 + 10 * 2 = 70. Only the
            // first nonzero stat, in the same order as the description, is raised.
            BlessData bd = BlessGoods[obj.id - 1];
            if (obj.attack != 0)
                obj.attack = bd.attack + obj.lvup * (obj.SoulStoneLv - 1);
            else if (obj.crit != 0)
                obj.crit = bd.crit + obj.lvup * (obj.SoulStoneLv - 1);
            else if (obj.hit != 0)
                obj.hit = bd.hit + obj.lvup * (obj.SoulStoneLv - 1);
            else if (obj.hp != 0)
                obj.hp = bd.hp + obj.lvup * (obj.SoulStoneLv - 1);
            else if (obj.def != 0)
                obj.def = bd.def + obj.lvup * (obj.SoulStoneLv - 1);
            else if (obj.dodge != 0)
                obj.dodge = bd.dodge + obj.lvup * (obj.SoulStoneLv - 1);
            else if (obj.hp5s != 0)
                obj.hp5s = bd.hp5s + obj.lvup * (obj.SoulStoneLv - 1);
            else if (obj.mp5s != 0)
                obj.mp5s = bd.mp5s + obj.lvup * (obj.SoulStoneLv - 1);
            else if (obj.blood != 0)
                obj.blood = bd.blood + obj.lvup * (obj.SoulStoneLv - 1);
            else
                return;
        }
        else
            return;
    }

    public void setLevel(BlessData obj)
    {

        // A fresh copy carries SoulStoneLv 0 from its definition, so the first call on it always
        // reports a change.
        int oldLevel = obj.SoulStoneLv;

        // Treats StoneLvUpExp as ascending thresholds and needs at least nine of them. Below [0]
        // is level 1, from [k-1] up to [k] is level k + 1, and from [8] on is level 10. With
        // thresholds 100 and 300, a totalExp of 150 gives level 2.
        if (obj.totalExp < StoneLvUpExp[0])
        {
            obj.SoulStoneLv = 1;
        }

        else if (obj.totalExp >= StoneLvUpExp[0] && obj.totalExp < StoneLvUpExp[1])
        {
            obj.SoulStoneLv = 2;
        }

        else if (obj.totalExp >= StoneLvUpExp[1] && obj.totalExp < StoneLvUpExp[2])
        {
            obj.SoulStoneLv = 3;
        }

        else if (obj.totalExp >= StoneLvUpExp[2] && obj.totalExp < StoneLvUpExp[3])
        {
            obj.SoulStoneLv = 4;
        }

        else if (obj.totalExp >= StoneLvUpExp[3] && obj.totalExp < StoneLvUpExp[4])
        {
            obj.SoulStoneLv = 5;
        }

        else if (obj.totalExp >= StoneLvUpExp[4] && obj.totalExp < StoneLvUpExp[5])
        {
            obj.SoulStoneLv = 6;
        }

        else if (obj.totalExp >= StoneLvUpExp[5] && obj.totalExp < StoneLvUpExp[6])
        {
            obj.SoulStoneLv = 7;
        }

        else if (obj.totalExp >= StoneLvUpExp[6] && obj.totalExp < StoneLvUpExp[7])
        {
            obj.SoulStoneLv = 8;
        }

        else if (obj.totalExp >= StoneLvUpExp[7] && obj.totalExp < StoneLvUpExp[8])
        {
            obj.SoulStoneLv = 9;
        }

        else if (obj.totalExp >= StoneLvUpExp[8])
        {
            obj.SoulStoneLv = 10;
        }

        if (oldLevel == obj.SoulStoneLv)
            IsStoneLvUp = false;
        else IsStoneLvUp = true;

    }

    // Update is called once per frame
    void Update()
    {

    }
}
