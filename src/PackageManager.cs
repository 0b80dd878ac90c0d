/*
 * Drives the gem bag screen. It draws up to twenty slots from SnowDataManager.PackageList, tracks
 * one selected slot, and shows the lock, unlock or equip button to match. Buttons do not redraw
 * directly; they set static flags on SnowDataManager. Update then handles those flags once a
 * frame, redrawing and saving to PlayerPrefs and re-showing the selection. Equipping moves a copy
 * of the chosen gem into a socket of one equipment list, sends any gem it displaces back to the
 * bag, and closes the screen.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class PackageManager : MonoBehaviour
{
    /// <summary>
    /// Must hold at least PackageCapacity slots, because the clearing loops index that far. Slot i
    /// shows PackageList[i], so a list longer than this array throws IndexOutOfRangeException in
    /// ArrangePackage.
    /// </summary>
    public Package[] package;//仓库里的20个格子
    public static int PackageCapacity = 20;//仓库空间为20个
    /// <summary>
    /// Index of the selected entry, used in both this array and PackageList. Every button acts on
    /// it; OnEnable and EquipButton reset it to 0.
    /// </summary>
    public static int PackageID;//仓库ID
    public Image NewStone;//仓库中刚刚获取的宝石
	
	public Text describe;//宝石描述

    void OnEnable()
    {
        // Each opening starts on the first slot, even with an empty bag; Update hides that frame
        // again when the list is empty.
        PackageID = 0;
        for (int i = 0; i < PackageCapacity; i++)
            package[i].IsChosen.gameObject.SetActive(false);
        //选择框默认位置为0.根据Package的size决定
        package[PackageID].IsChosen.gameObject.SetActive(true);

        //预先设定仓库上的锁状态
        if (SnowManager.inAddGemScene)
        {
            // When opened for socketing only Equip shows; otherwise both lock buttons show until
            // Update keeps the one that fits the selected gem.
            SnowManager.getInstance().Equip.SetActive(true);
            SnowManager.getInstance().IsLocked.SetActive(false);
            SnowManager.getInstance().UnLocked.SetActive(false);
        }
        else
        {
            SnowManager.getInstance().Equip.SetActive(false);
            SnowManager.getInstance().IsLocked.SetActive(true);
            SnowManager.getInstance().UnLocked.SetActive(true);
        }
        // Redraws every slot from PackageList on each open. That hides every frame, so Update
        // shows the selected one and its description again on the next frame.
        ArrangePackage();
        SnowDataManager.ShowChoose = true;
    }

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Works in two passes: every slot is blanked, then slot i is filled for entry i, so removed
    /// entries leave no stale icons. Sprites are indexed by id - 1, and the level sprite by
    /// SoulStoneLv - 1 once setLevel has recomputed the level from totalExp. StoneLv therefore
    /// needs ten sprites for levels 1 to 10. Color 3 adds the small particle effect and color 4 the
    /// big one.
    /// </summary>
    public void ArrangePackage()
    {
        //先清空
        for (int i = 0; i < PackageCapacity; i++)
        {
            package[i].picture.sprite = null;
            package[i].picture.gameObject.SetActive(false);

            package[i].name.sprite = null;
            package[i].name.gameObject.SetActive(false);

            package[i].SoulStoneLv.sprite = null;
            package[i].SoulStoneLv.gameObject.SetActive(false);

            package[i].lockicon.gameObject.SetActive(false);

            package[i].IsChosen.gameObject.SetActive(false);

            package[i].ParticalSmall.gameObject.SetActive(false);

            package[i].ParticalBig.gameObject.SetActive(false);
        }
        //有什么显示什么
        for (int i = 0; i < SnowDataManager.PackageList.Count; i++)
        {
            //宝石图标
            package[i].picture.sprite = SnowDataManager.getInstance().StonePicture[SnowDataManager.PackageList[i].id - 1];
            package[i].picture.gameObject.SetActive(true);
            package[i].picture.SetNativeSize();

            //宝石名
            package[i].name.sprite = SnowDataManager.getInstance().StoneName[SnowDataManager.PackageList[i].id - 1];
            package[i].name.gameObject.SetActive(true);
            package[i].name.SetNativeSize();

            //宝石等级
            SnowDataManager.getInstance().setLevel(SnowDataManager.PackageList[i]);      
            package[i].SoulStoneLv.sprite = SnowDataManager.getInstance().StoneLv[SnowDataManager.PackageList[i].SoulStoneLv - 1];
            package[i].SoulStoneLv.gameObject.SetActive(true);
            package[i].SoulStoneLv.SetNativeSize();
            
            //宝石锁
            if (SnowDataManager.PackageList[i].isLocked)
                package[i].lockicon.gameObject.SetActive(true);

            //宝石颜色
            if (SnowDataManager.PackageList[i].color == 3)//紫1蓝2绿3骷髅4
                package[i].ParticalSmall.gameObject.SetActive(true);
            if (SnowDataManager.PackageList[i].color == 4)//紫1蓝2绿3骷髅4
                package[i].ParticalBig.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Keys are 1-based: the count, then for entry k (list index k - 1) its id, totalExp and a 0/1
    /// lock flag. For a two-gem bag that is PackageListCount 2 plus suffixes 1 and 2.
    /// SnowDataManager.Awake rebuilds every other stat from the definition with that id.
    /// </summary>
    public void PackageDataStore()
    {
        //保存仓库信息
        int i = 1;
        PlayerPrefs.SetInt("PackageListCount", SnowDataManager.PackageList.Count);
        for (; i <= SnowDataManager.PackageList.Count; i++)
        {
            PlayerPrefs.SetInt("zhufu_ID" + i, SnowDataManager.PackageList[i - 1].id);
            PlayerPrefs.SetInt("SoulStoneTotalExp" + i, SnowDataManager.PackageList[i - 1].totalExp);
            if (SnowDataManager.PackageList[i - 1].isLocked)
                PlayerPrefs.SetInt("SoulStoneIsLocked" + i, Convert.ToInt32(1));
            else
                PlayerPrefs.SetInt("SoulStoneIsLocked" + i, Convert.ToInt32(0));
        }

    }

    /// <summary>
    /// Uses the first nonzero stat in a fixed order (attack, crit, hit, hp, def, dodge, hp5s, mp5s,
    /// blood), so only one stat is ever shown. A gem with none shows its sale price instead. i must
    /// be a valid PackageList index.
    /// </summary>
    public void ShowInformation(int i)
    {
        string para;
        if (SnowDataManager.PackageList[i].attack != 0)
            para = "攻击力 +" + SnowDataManager.PackageList[i].attack.ToString();
        else if (SnowDataManager.PackageList[i].crit != 0)
            para = "暴击 +" + SnowDataManager.PackageList[i].crit.ToString();
        else if (SnowDataManager.PackageList[i].hit != 0)
            para = "暴击伤害 +" + SnowDataManager.PackageList[i].hit.ToString();
        else if (SnowDataManager.PackageList[i].hp != 0)
            para = "生命 +" + SnowDataManager.PackageList[i].hp.ToString();
        else if (SnowDataManager.PackageList[i].def != 0)
            para = "减伤 +" + SnowDataManager.PackageList[i].def.ToString();
        else if (SnowDataManager.PackageList[i].dodge != 0)
            para = "闪避 +" + SnowDataManager.PackageList[i].dodge.ToString();
        else if (SnowDataManager.PackageList[i].hp5s != 0)
            para = "生命回复 +" + SnowDataManager.PackageList[i].hp5s.ToString();
        else if (SnowDataManager.PackageList[i].mp5s != 0)
            para = "法力恢复 +" + SnowDataManager.PackageList[i].mp5s.ToString();
        else if (SnowDataManager.PackageList[i].blood != 0)
            para = "吸血 +" + SnowDataManager.PackageList[i].blood.ToString();
        else
            para = "出售获得" + SnowDataManager.PackageList[i].money.ToString() + "金币";

        describe.text = SnowDataManager.PackageList[i].name + "\n" + para;
    }



    /// <summary>
    /// Assigning parent keeps the world position, so the one-second tween to local zero slides the
    /// image from where it sits into slot i. When it completes, the image is hidden and returned
    /// under PackageScene at its start position. The bag is then flagged for redraw and save, and
    /// the selection moves to the last entry, where the new gem sits.
    /// </summary>
    void CreateStoneMove(int i)
    {
        NewStone.gameObject.SetActive(true);
        //加载新石头图片为上一页的
        NewStone.sprite = SnowDataManager.getInstance().StonePicture[SnowDataManager.PackageList[i].id - 1];
        //父物体
        NewStone.transform.parent = package[i].picture.transform.parent;


        //移动到指定位置
        NewStone.transform.DOLocalMove(new Vector3(0, 0, 0), 1f).OnComplete(() =>
        {
            NewStone.gameObject.SetActive(false);//隐藏该精灵
            NewStone.transform.parent = SnowManager.getInstance().PackageScene.transform;//即回到仓库界面的孩子
            NewStone.transform.localPosition = new Vector3(-650, 80, 0);//本地坐标归一，实际是全局位置
            SnowDataManager.PackageClear = true;//刷新仓库
            PackageID = SnowDataManager.PackageList.Count - 1;//选框处于最后一个格子
            SnowDataManager.ShowChoose = true;//复原选择框
        });


    }

    /// <summary>
    /// Hides every frame; Update draws the chosen frame and its description on the next frame.
    /// Outside the socket screen the button choice reads PackageList[i], so i must be below the
    /// list count there.
    /// </summary>
    public void PackageButton(int i)
    {
        PackageID = i;
        for (int j = 0; j < package.Length; j++)
            package[j].IsChosen.gameObject.SetActive(false);

        if (SnowManager.inAddGemScene)
        {
            SnowManager.getInstance().IsLocked.SetActive(false);
            SnowManager.getInstance().UnLocked.SetActive(false);
            SnowManager.getInstance().Equip.SetActive(true);
        }
        else if (!SnowDataManager.PackageList[PackageID].isLocked)
        {
            SnowManager.getInstance().IsLocked.SetActive(true);
            SnowManager.getInstance().UnLocked.SetActive(false);
        }
        else
        {
            SnowManager.getInstance().UnLocked.SetActive(true);
            SnowManager.getInstance().IsLocked.SetActive(false);
        }
        SnowDataManager.ShowChoose = true;
    }

    /// <summary>
    /// Does nothing if the gem is already locked. Otherwise it flags a redraw and save so the lock
    /// icon and PlayerPrefs agree, and UnlockButton mirrors this.
    /// </summary>
    public void LockButton()
    {
        if (SnowDataManager.PackageList[PackageID].isLocked)
            return;
        SnowDataManager.PackageList[PackageID].isLocked = true;
        SnowDataManager.PackageClear = true;
        SnowDataManager.ShowChoose = true;
    }
    public void UnlockButton()
    {
        if (!SnowDataManager.PackageList[PackageID].isLocked)
            return;
        SnowDataManager.PackageList[PackageID].isLocked = false;
        SnowDataManager.PackageClear = true;
        SnowDataManager.ShowChoose = true;
    }

    /// <summary>
    /// Insert followed by RemoveAt(GrooveID + 1) replaces the socket entry in place, so the list
    /// keeps its length. A gem already in the socket is appended to the bag first; because it goes
    /// to the end, PackageID still points at the chosen gem. Example: bag [X, Y], socket holding A,
    /// PackageID 0 ends with bag [Y, A] and a copy of X in the socket. Remove matches by reference,
    /// so it removes the chosen object itself.
    /// </summary>
    void setGroove(List<BlessData> list)
    {
        //因为替换的把石头脱下来会弄到最后。顾用此法

        //该卡槽为空，换到指定卡槽
        if (list[AddGem.GrooveID] == null)
        {
            list.Insert(AddGem.GrooveID, SnowDataManager.CopyBlessGood(SnowDataManager.PackageList[PackageID]));//插入新元素到该卡槽
            list.RemoveAt(AddGem.GrooveID + 1);//移除已经空的卡槽
            SnowDataManager.PackageList.Remove(SnowDataManager.PackageList[PackageID]);//原位置的移除
        }
        else//若该卡槽不空
        {
            SnowDataManager.PackageList.Add(list[AddGem.GrooveID]);//将该卡槽原有的石头添加到最后
            list.Insert(AddGem.GrooveID, SnowDataManager.CopyBlessGood(SnowDataManager.PackageList[PackageID]));//新添加的是一个复制的元素，加到指定位置，删去原有的
            list.RemoveAt(AddGem.GrooveID + 1);
            SnowDataManager.PackageList.Remove(SnowDataManager.PackageList[PackageID]);//原位置的移除

        }

        // The socketed copy ends up unlocked whatever its lock was in the bag.
        list[AddGem.GrooveID].isLocked = false;
    }

    /// <summary>
    /// Does nothing on an empty bag, and gems with color 0 or below get a tip instead. Otherwise it
    /// fills the socket and recomputes that equipment's bonus total. It then resets the selection,
    /// closes the screen and raises GrooveClear.
    /// </summary>
    public void EquipButton()
    {

        if (SnowDataManager.PackageList.Count > 0)
        {
            if (SnowDataManager.PackageList[PackageID].color > 0)
            {
                setGroove(SnowDataManager.ATM_List[AddGem.GemListID]);
                SnowDataManager.AbilityIncreased[AddGem.GemListID] = SnowDataManager.TotalAbility(SnowDataManager.ATM_List[AddGem.GemListID]);
                SnowDataManager.PackageClear = true;
                // The bag closes below, before its Update would save it: it is saved here.
                PackageDataStore();
                PackageID = 0;//宝石脱下后或摧毁后，选择框默认位置为0
                SnowDataManager.ShowChoose = true;//避免选择错误
                SnowManager.getInstance().PackageScene.SetActive(false);
                SnowDataManager.GrooveClear = true;

                // GemListID counts from 0 and CurrAtm.id from 1, so this matches only when the
                // edited equipment is the current one.
                if (AddGem.GemListID == FigureInterface.CurrAtm.id - 1)
                {
                    MainUI.self.SetBigPower();
                }
            }
            else
            {
                TipsWindow.Instances.CreatTips("祝福产生的垃圾不能装备！");
                return;
            }
        }

    }

    public void CloseButton()
    {
        SnowManager.getInstance().PackageScene.SetActive(false);
    }


    // Update is called once per frame
    void Update()
    {
        // Each flag is cleared before it is acted on, so one request gives one pass. PackageClear
        // runs before ShowChoose, so when both are set the frames hidden by the redraw are shown
        // again within the same frame.
        if (SnowDataManager.PackageClear)
        {
            SnowDataManager.PackageClear = false;
            ArrangePackage();
            PackageDataStore();
        }
        if (SnowDataManager.ShowChoose)
        {
            SnowDataManager.ShowChoose = false;
            if (SnowDataManager.PackageList.Count > 0)
            {

                //重新定义选择框位置和显示
                ShowInformation(PackageID);
                package[PackageID].IsChosen.gameObject.SetActive(true);
                // Equip is left as OnEnable or PackageButton set it; only the lock buttons are
                // chosen here.
                if (SnowManager.inAddGemScene)
                {
                    SnowManager.getInstance().IsLocked.gameObject.SetActive(false);
                    SnowManager.getInstance().UnLocked.gameObject.SetActive(false);
                }
                else if (!SnowDataManager.PackageList[PackageID].isLocked)
                {
                    SnowManager.getInstance().IsLocked.gameObject.SetActive(true);
                    SnowManager.getInstance().UnLocked.gameObject.SetActive(false);
                }
                else
                {
                    SnowManager.getInstance().IsLocked.gameObject.SetActive(false);
                    SnowManager.getInstance().UnLocked.gameObject.SetActive(true);
                }
            }
            else
            {
                describe.text = string.Empty;
                package[PackageID].IsChosen.gameObject.SetActive(false);
            }
        }
        if (SnowDataManager.NewStoneMove)
        {
            SnowDataManager.NewStoneMove = false;
            CreateStoneMove(SnowDataManager.PackageList.Count - 1);
        }
    }
}
