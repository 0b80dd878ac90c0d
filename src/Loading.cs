/*
 * Runs start-up: when the component is enabled, it loads every item table from XML resources,
 * gives each hero its slice of those tables, and writes first-run defaults to PlayerPrefs. Its
 * static save helpers store an item's level, experience and bought flag under the item's name plus
 * "level", "EXP" or "isBuy". It also maps numbers to digit images, blocks rapid repeat clicks and
 * sorts special gift boxes by screen.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;
using Mono.Xml;
using System.Security;
using System.Text;
using System.Collections.Generic;
using UnityEngine.UI;
using LitJson;

/// <summary>
/// Serializable lets Unity show and store these fields in the Inspector when an Items value is a
/// field of a component.
/// </summary>
[System.Serializable]
public class Items
{
    public string name;//实体名称
    public string CName;//数量名称
    public int min;
    public int max;
    public int probability;
    public int num;
    public Sprite sprite;//图片
    public int BGID;//背景ID
    public Sprite NameSprite;
}



public class Loading : MonoBehaviour
{
    public bool ClearData;
    public static Loading self;
    public static int channelId; //渠道ID
    public static bool AutoOpenWindow;//自动开窗口
    public static bool Xiaomi;
    public static bool UUC;
    public bool IsDuanxin;
    public static string[] SpecialGiftBox;//特殊礼包
    public static SpecialGiftBoxData[] specialGiftBox;
    public static bool isAndroid;
    //解析字符器表
    public static ATMData[] atm = new ATMData[5];
    /// <summary>
    /// Each size here fixes how many records OnEnable loads, since it passes the array's Length to
    /// the reader and then replaces the array with the result.
    /// </summary>
    public static EquipmentData[] equipment = new EquipmentData[5];
    public static TalentData[] talent = new TalentData[5];
    public static WeaponData[] weapon = new WeaponData[30];
    public static HatData[] hat = new HatData[15];
    /// <summary>
    /// Declared HatData[] but holding a ClothesData[], so by array covariance storing a plain
    /// HatData or a ShoesData into it throws ArrayTypeMismatchException.
    /// </summary>
    public static HatData[] clothes = new ClothesData[15];
    public static HatData[] shoes = new ShoesData[15];
    public static PetData[] pet = new PetData[4];
    public static bool isGenerl = true;

    public static List<SpecialGiftBoxData> figureGift = new List<SpecialGiftBoxData>();
    public static List<SpecialGiftBoxData> normalGift = new List<SpecialGiftBoxData>();
    public static List<SpecialGiftBoxData> weaponGift = new List<SpecialGiftBoxData>();

	void  OnEnable () {
        self = this;
        if (Application.platform == RuntimePlatform.Android)
        {
            isAndroid = true;
        }
        else
        {
            isAndroid = false;
        }
        if (ClearData && !isAndroid)
        {
            PlayerPrefs.DeleteAll();
        }
        channelId = AldeniaManager.self.JudgeChannel();
        
        AutoOpenWindow = AldeniaManager.self.JudgeChannel_2();
        Xiaomi = false;
        UUC = false;
        // Writing each value back with its own default stores the key on first run and leaves a
        // saved value unchanged.
        PlayerPrefs.SetString("isPlayMusic", PlayerPrefs.GetString("isPlayMusic", "True"));
        PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold",1000));//刚开始金币为1000
        //从xml里读取数据
        atm = ATMData.readATMData("Hero", atm.Length);
        equipment = EquipmentData.readEquipmentData("Equipment", equipment.Length);
        talent = TalentData.readTalentData("Talent", talent.Length);
        weapon = WeaponData.readWeaponData("Weapon", weapon.Length);
        // The hat, clothes and shoes tables all come from the one "weapon2" resource, and each
        // reader keeps its own id range: 1 to 15, 16 to 30, and 31 up.
        hat = HatData.readHatData("weapon2", hat.Length);
        clothes = ClothesData.readClothesData("weapon2", clothes.Length);
        shoes = ShoesData.readShoesData("weapon2", shoes.Length);
        pet = PetData.readPetData("pet", pet.Length);

        for (int i = 0; i < atm.Length; i++)
        {
            // GetInt without a default returns 0 for a missing key, so 0 marks a hero with no
            // save. Only the first hero starts bought.
            if (PlayerPrefs.GetInt(atm[i].name + "level") == 0)
            {
                SaveEXP(atm[i].name, 0);//EXP
                if (i==0)
                {
                    Save(atm[i].name, 1, true);
                }
                else
                {
                    Save(atm[i].name, 1, false);
                }
                
            }
            // Hero i gets a contiguous block starting at i times its block size; with six weapons
            // per hero, hero 2 takes weapon[12] to weapon[17]. The global table must hold every
            // hero's block or the index goes past its end.
            for (int j = 0; j < atm[i].weapon.Length; j++)
            {
                atm[i].weapon[j] = weapon[i * atm[i].weapon.Length + j];
            }
            for (int j = 0; j < atm[i].hat.Length; j++)
            {
                atm[i].hat[j] = hat[i * atm[i].hat.Length + j];
            }
            for (int j = 0; j < atm[i].clothes.Length; j++)
            {
                atm[i].clothes[j] = clothes[i * atm[i].clothes.Length + j];
            }
            for (int j = 0; j < atm[i].shoes.Length; j++)
            {
                atm[i].shoes[j] = shoes[i * atm[i].shoes.Length + j];
            }
        }
        SaveIsBuy(equipment[0].name, true);//第一个装备永久开启

        // The flag makes this a one-time grant. PlayerPrefs.DeleteAll clears it, so the grant
        // repeats after a reset.
        if (PlayerPrefs.GetInt("equipmentF",0)==0)
        {
            GoodsManager.Instances.AddGoods(GoodsName.PurpleS, 10);
            GoodsManager.Instances.AddGoods(GoodsName.BlueS, 10);
            GoodsManager.Instances.AddGoods(GoodsName.RedS, 10);
            GoodsManager.Instances.AddGoods(GoodsName.GreenS, 10);
            GoodsManager.Instances.AddGoods(GoodsName.YellowS, 10);
            PlayerPrefs.SetInt("equipmentF", 1);
            for (int i = 0; i < equipment.Length; i++)
            {
                SaveLevel(equipment[i].name,1);
            }
        }
        for (int k = 0; k < talent.Length; k++)
        {
            SaveIsBuy(talent[k].name, true);//所有天赋永久开启
        }

        for (int i = 0; i < atm.Length;i++)
        {
            // The stride of 6 must match each hero's weapon block size in the slicing loop above.
            SaveIsBuy(weapon[i * 6].name, true);//各屏第一项武器永久开启
        }
        SaveIsBuy(pet[0].name, true);//第一个宠物永久开启
        
        if (PlayerPrefs.GetInt("PlayPet",-1) == -1)
        {
            PlayerPrefs.SetInt("PlayPet", -1);
        }
        
    }

    /// <summary>
    /// Fetches only when the stored curVersion equals Data.Self.nextVersion.
    /// LoadFromCacheOrDownload returns the bundle cached under that version number if there is one
    /// and downloads it otherwise, and the yield waits until it finishes.
    /// </summary>
    IEnumerator LoadAB()
    {
        if (PlayerPrefs.GetInt("curVersion") == Data.Self.nextVersion)
        {

            WWW downloadWWW = WWW.LoadFromCacheOrDownload(Data.Self.address, Data.Self.nextVersion);
            yield return downloadWWW;

        }
    }

    public void SetImg(int num,Image[] image,Sprite[] sprite)
    {
        // Shows num as one image per decimal digit. Each pass parses the text from position i
        // onward and divides by the power of ten for the remaining places, which leaves digit i.
        // For 407 this gives 407 / 100 = 4, then 07 / 10 = 0, then 7 / 1 = 7. sprite needs entries
        // 0 to 9, and image needs a slot per digit; spare slots are hidden.
        int translateNum = num.ToString().Length;
        for (int i = 0; i < translateNum; i++)
        {
            image[i].sprite = sprite[int.Parse (num.ToString ().Substring(i))/(int) Mathf.Pow(10,translateNum-1-i)];
            image[i].gameObject.SetActive(true);
        }
        for (int i = translateNum; i < image.Length; i++)
        {
            image[i].gameObject.SetActive(false);
        }
    }

    #region 存档系统

    public static void Save(string Name, int Level, bool isBuy)
    {
        PlayerPrefs.SetInt(Name + "level", Level);
        PlayerPrefs.SetString(Name + "isBuy", isBuy.ToString());
    }

    public static void SaveLevel(string Name, int Level)
    {
        PlayerPrefs.SetInt(Name + "level", Level);
    }
    public static void SaveEXP(string Name, int EXP)
    {
        PlayerPrefs.SetInt(Name + "EXP", EXP);
    }

    public static void SaveIsBuy(string Name, bool isBuy)
    {
        PlayerPrefs.SetString(Name + "isBuy", isBuy.ToString());
    }

    public static int ReadLevel(string Name)
    {
        int Level = PlayerPrefs.GetInt(Name + "level");
        return Level;
    }
    public static int ReadEXP(string Name)
    {
        int EXP = PlayerPrefs.GetInt(Name + "EXP");
        return EXP;
    }

    /// <summary>
    /// bool.ToString writes "True" or "False", and a missing key falls back to "false". bool.Parse
    /// ignores case, so all of these read back, while any other stored text throws.
    /// </summary>
    public static bool ReadisBuy(string Name)
    {
        bool isBuy = bool.Parse ( PlayerPrefs.GetString(Name + "isBuy","false"));
        return isBuy;
    }
    #endregion


    /// <summary>
    /// Deactivating and reactivating the object makes Unity call OnEnable again, which rebuilds the
    /// defaults and first-run grants on the emptied PlayerPrefs. PlayTimes is written before that
    /// happens.
    /// </summary>
    public void DeletAll()
    {
        gameObject.SetActive(false);
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("PlayTimes", 100);
        gameObject.SetActive(true);
    }

    //防止多次点击按钮
    public bool SetShiled()
    {
        if (Shiled)
        {
            return true;
        }
        else
        {
            Shiled = true;
            StartCoroutine(ShieldButton());
        }
        return false;
    }

    IEnumerator ShieldButton()
    {
        yield return new WaitForSeconds(0.3f);
        Shiled = false;
    }

    public void AnalysisSpecialGiftBox()
    {
        for (int i = 0; i < SpecialGiftBox.Length; i++)
        {
            // Each entry holds four underscore-separated integers: gift id, face id, times and
            // probability, so "3_2_1_50" gives gift 3 on face 2. specialGiftBox must already have
            // room for every entry, and a short or non-numeric entry throws.
            string[] temp = SpecialGiftBox[i].Split('_');
            specialGiftBox[i] = new SpecialGiftBoxData();
            specialGiftBox[i].giftId = int.Parse(temp[0]);
            specialGiftBox[i].faceId = int.Parse(temp[1]);
            specialGiftBox[i].times = int.Parse(temp[2]);
            specialGiftBox[i].probability = int.Parse(temp[3]);
        }
        Debug.Log(specialGiftBox.Length);
        for (int i = 0; i < specialGiftBox.Length; i++)
        {
            // Faces 1 and 2 get their own lists, and any other face id goes to the weapon list.
            // The lists are only appended to, so a second call adds every gift again.
            if (specialGiftBox[i].faceId == 1)//形象界面
            {
                figureGift.Add(specialGiftBox[i]);
                MainUI.isSpecialGiftBox = true;
            }
            else if (specialGiftBox[i].faceId == 2)//主界面,英雄界面
            {
                normalGift.Add(specialGiftBox[i]);
                NormalInterface.isSpecialGiftBox = true;
            }
            else//武器界面
            {
                weaponGift.Add(specialGiftBox[i]);
                WeaponInterface.isSpecialGiftBox = true;
            }
        }

    }

    bool Shiled;
}
