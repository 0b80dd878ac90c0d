/*
 * Fetches PVP opponent lists, one opponent's full loadout and the top-ten ranking, parses the JSON
 * replies with LitJson into EnemyPlayerData slots, and keeps the daily PVP counters in
 * PlayerPrefs. When Loading.isAndroid is set, each request is handed to AldeniaManager.self.
 * Otherwise GetUrlString fetches synchronously, and a built-in sample reply is parsed when no text
 * arrives. A fight is prepared in order: GetUsersList fills UserList, GetUsersData picks one slot
 * by index and stores that index in userId, AnalysisUserData parses the loadout, and
 * CalculateRoleInfo builds the static roleInfo array before the fight scene starts.
 */
using UnityEngine;
using LitJson;
using System;
using DG.Tweening;

public class PVPDataManager : MonoBehaviour
{

    /// <summary>
    /// Set by AnalysisUsersList from the reply's myrank block, where 10000 stands for a player
    /// without a rank.
    /// </summary>
    public static int myRank = 0;

    /// <summary>
    /// Also set by AnalysisUsersList; a value that is false or not a number leaves it at 0.
    /// </summary>
    public static int myScore = 0;

    /// <summary>
    /// 玩家战力突破挑战胜场所得战力的百分点，提升比例后续调整
    /// </summary>
    public float WinTimesAddPower;

    /// <summary>
    /// 挑战胜利得竞技积分
    /// </summary>
    public int[] ScoreOfWin;

    /// <summary>
    /// Cached instance returned by Instances; Awake sets it for the first manager only.
    /// </summary>
    private static PVPDataManager pvpDataManager;

    public GameObject[] BattPlay;

    /// <summary>
    /// Static count of Awake calls across all managers; only the first call makes its manager the
    /// cached instance.
    /// </summary>
    private static int instances = 0;

    private string uid = "123456789";

    /// <summary>
    /// The opponent's power is appended to this to form the list request.
    /// </summary>
    private string getListUrl = "http://pvp-server.example:8100/newgame/getPvpUserList?app_id=YOUR_APP_ID&uid=123456789&score=";

    /// <summary>
    /// The chosen opponent's uid is appended to this to form the loadout request.
    /// </summary>
    private string getDataUrl = "http://pvp-server.example:8100/newgame/getPvpUserData?app_id=YOUR_APP_ID&uid=123456789&fuid=";

    /// <summary>
    /// GetPvPRank uses this unchanged; its offset and limit reach only the Android path.
    /// </summary>
    private string getRankUrl = "http://pvp-server.example:8100/newgame/getPvpRank?app_id=YOUR_APP_ID&uid=123456789";

    /// <summary>
    /// 当前是否从服务器获取数据
    /// </summary>
    private bool isVirtual = false;

    /// <summary>
    /// 获取敌方五个玩家
    /// </summary>
    public EnemyPlayerData[] UserList = new EnemyPlayerData[5];

    /// <summary>
    /// 获取前十名玩家数据
    /// </summary>
    public EnemyPlayerData[] RankList = new EnemyPlayerData[10];

    /// <summary>
    /// Index into UserList of the opponent being loaded. GetUsersData sets it before the request,
    /// and AnalysisUserData and CalculateRoleInfo read it to find the slot they fill.
    /// </summary>
    public static int userId;

    public static bool userDataComplete;

    /// <summary>
    /// Built fresh by CalculateRoleInfo for the current opponent, with one entry per role id in
    /// that opponent's list entry, holding levels and computed attributes.
    /// </summary>
    public static roleInfo_[] roleInfo;

    /// <summary>
    /// 从服务器获取的数据
    /// </summary>
    private WWW www;

    /// <summary>
    /// Returns the cached manager and falls back to a scene search when none is cached; the result
    /// stays null when the scene holds no PVPDataManager.
    /// </summary>
    public static PVPDataManager Instances
    {
        get
        {
            if (pvpDataManager == null)
            {
                pvpDataManager = FindObjectOfType(typeof(PVPDataManager)) as PVPDataManager;
            }
            return pvpDataManager;
        }
    }

    private void Awake()
    {
        // Because the counter is static, a second manager only logs an error, and the first
        // manager stays the one that Instances returns.
        instances++;
        if (instances <= 1)
        {
            pvpDataManager = this;
        }
        else
        {
            Debug.LogError("PVPDataManager");
        }
    }

    /// <summary>
    /// 请求玩家列表
    /// </summary>
    /// <param name="count"></param>
    /// <param name="power"></param>
    public void GetUsersList(int count, int power)
    {
        // count is passed only on the Android path. The other path requests by power alone and
        // parses the reply right away, in the same frame.
        if (Loading.isAndroid)
        {
            AldeniaManager.self.getPvpUserList(count, power);
        }
        else
        {
            string url = GetUrlString(getListUrl + power);
            // When no text arrives, the built-in sample reply is parsed instead, so the panel can
            // still open.
            if (string.IsNullOrEmpty(url))
            {
                Debug.Log("网络延迟高，没有获取到数据");
                url = "{\"status\":1,\"data\":[{\"uid\":\"1\",\"roleId\":\"0_2_-1\",\"nickname\":\"name\",\"icon\":0,\"vip\":true,\"power\":31501,\"score\":1},{\"uid\":\"2\",\"roleId\":\"0_-1_-1\",\"nickname\":\"name\",\"icon\":0,\"vip\":true,\"power\":31501,\"score\":2},{\"uid\":\"3\",\"roleId\":\"0_-1_-1\",\"nickname\":\"name\",\"icon\":0,\"vip\":true,\"power\":31501,\"score\":3},{\"uid\":\"4\",\"roleId\":\"0_-1_-1\",\"nickname\":\"name\",\"icon\":0,\"vip\":true,\"power\":31501,\"score\":5},{\"uid\":\"5\",\"roleId\":\"0_-1_-1\",\"nickname\":\"name\",\"icon\":0,\"vip\":true,\"power\":31501,\"score\":\"null\"}],\"myrank\":{\"rank\":false,\"score\":65}}";
            }
            AnalysisUsersList(url);
        }
    }


    /// <summary>
    /// 解析服务器返回的数据    UserLists
    /// </summary>
    public void AnalysisUsersList(string value)
    {
        // JsonMapper.ToObject throws on text that is not JSON, so a malformed reply stops before
        // any panel change.
        JsonData jd = JsonMapper.ToObject(value);
        if ((int)jd["status"] == 1)
        {
            // data must be an array, and each entry supplies uid, nickname, icon, vip, power,
            // score and roleId.
            JsonData dtLists = jd["data"];
            // An empty list or a null first entry stops here, before the panels are switched.
            if (dtLists.Count == 0 || dtLists[0] == null)
            {
                Debug.LogError("没有玩家列表");
                return;
            }
            // Fills at most five slots: the loop stops at whichever of the entry count and
            // UserList.Length is smaller, and slot i always takes entry i.
            for (int i = 0; i < dtLists.Count && i < UserList.Length; i++)
            {
                //屏蔽本机uid
                if (dtLists[i]["uid"].ToString() == AldeniaManager.self.GetUserId())
                {
                    // A skipped entry leaves its slot holding whatever it held before, so the
                    // other slots keep their positions.
                    continue;
                }

                // Each slot gets a new object, so any gear or stones from an earlier loadout in
                // this slot are dropped.
                UserList[i] = new EnemyPlayerData();
                UserList[i].uid = dtLists[i]["uid"].ToString();
                UserList[i].nickname = dtLists[i]["nickname"].ToString();
                try
                {
                    // A non-integer icon falls back to a random value from 0 to 9, because
                    // Random.Range with int arguments excludes the upper bound.
                    UserList[i].icon = (int)dtLists[i]["icon"];
                }
                catch (Exception)
                {
                    UserList[i].icon = UnityEngine.Random.Range(0, 10);
                }
                // The value is lowered before comparing, so a JSON true and a string "True" both
                // count as VIP, while anything else, such as "0", does not.
                UserList[i].vip = dtLists[i]["vip"].ToString().ToLower() == "true" ? true : false;
                // Power may arrive as a JSON number or as a numeric string. The catch parses the
                // string form, and int.Parse throws if it is neither.
                try
                {
                    UserList[i].power = (int)dtLists[i]["power"];
                }
                catch (Exception)
                {
                    UserList[i].power = int.Parse(dtLists[i]["power"].ToString());
                }

                // A null or non-numeric score gives 0, because TryParse writes 0 when it fails.
                int.TryParse(dtLists[i]["score"] == null ? "null" : dtLists[i]["score"].ToString(), out UserList[i].score);


                int count = 0;

                // roleId arrives as an underscore list such as "0_2_-1", where -1 marks an empty
                // slot. The two passes count the real ids and then copy them in order, giving [0,
                // 2].
                int[] id = AnalysisString(dtLists[i]["roleId"].ToString());
                for (int k = 0; k < id.Length; k++)
                {
                    if (id[k] != -1)
                    {
                        count++;
                    }
                }


                // Sized by the first pass, so the array holds no -1 entries; a list of only -1
                // values gives an empty array.
                UserList[i].roleId = new int[count];
                count = 0;
                for (int k = 0; k < id.Length; k++)
                {
                    if (id[k] != -1)
                    {
                        UserList[i].roleId[count++] = id[k];
                    }
                }
            }


            JsonData my = jd["myrank"];
            // A rank of false becomes 10000, and a numeric rank is parsed as it is. Example:
            // {"rank":false,"score":65} gives myRank 10000 and myScore 65.
            int.TryParse(my["rank"].ToString() == "False" ? "10000" : my["rank"].ToString(), out myRank);
            int.TryParse(my["score"].ToString() == "False" ? "0" : my["score"].ToString(), out myScore);

            // A rank of 0, or one that could not be parsed, is resolved by score: no score means
            // unranked (10000), and any other score places the player at 1.
            if (myRank == 0)
            {
                if (myScore == 0)
                {
                    myRank = 10000;
                }
                else
                {
                    myRank = 1;
                }
            }


        }

        // Runs for every reply that passed the empty-list check, including a reply whose status is
        // not 1.
        MainUI.self.PVPSetFace.SetActive(false);
        MainUI.self.PVPFace.SetActive(true);

        // Called last, so it sees the slots filled above.
        PVPInterfaceManager.Instances.InitEnemyPlayer();
    }

    /// <summary>
    /// uid 在UserLists中的下标索引
    /// </summary>
    /// <param name="id"></param>
    public void GetUsersData(int id)
    {

        // id is an index into UserList, not a uid. That slot must already hold an opponent from
        // AnalysisUsersList, because its uid is read here.
        if (Loading.isAndroid)
        {
            userId = id;

            string uid = UserList[id].uid;

            AldeniaManager.self.getPvpUserData(uid);
        }
        else
        {
            userId = id;

            string url = GetUrlString(getDataUrl + UserList[id].uid);
            // An empty reply is replaced by the built-in sample loadout before parsing.
            if (string.IsNullOrEmpty(url))
            {
                Debug.Log("网络延迟高，没有获取到数据");
                url = "{\"status\":1,\"data\":{\"roleList\":\"0_1_0_-1_-1_-1,1_1_0_-1_-1_-1,2_1_0_-1_-1_-1,4_1_0_-1_-1_-1\",\"weaponList\":{\"weapon\":\"0_0_0,1_0_0,2_0_0,3_0_0,4_0_0\",\"hat\":\"\",\"clothes\":\"\",\"shoes\":\"\"},\"goodsList\":\"0_51000,1_500,4_0,5_10,6_10,7_10,8_10,9_10,28_2,72_0,73_0,102_0,103_0,104_0\",\"other\":{\"hollows\":\"0_1\",\"stoneAttr\":\"0_1_2_3_4_5_6_7_8_9,1_1_2_3_4_5_6_7_8_9,2_1_2_3_4_5_6_7_8_9,3_1_2_3_4_5_6_7_8_9,4_1_2_3_4_5_6_7_8_9\"}}}";
            }
            AnalysisUserData(url);
        }
    }

    /// <summary>
    /// 解析服务器返回的数据      UserData
    /// </summary>
    public void AnalysisUserData(string value)
    {
        Debug.Log(value);
        // Parses one opponent's loadout into UserList[userId] and then builds roleInfo. Each list
        // inside data is a comma-separated set of underscore-separated integers, read with
        // AnalysisString.
        JsonData jd = JsonMapper.ToObject(value);
        if ((int)jd["status"] == 1)
        {
            JsonData dt = jd["data"];

            JsonData roleList = dt["roleList"];
            //武器
            JsonData weapon = dt["weaponList"]["weapon"];
            //帽子
            JsonData hat = dt["weaponList"]["hat"];
            //衣服
            JsonData clothes = dt["weaponList"]["clothes"];
            //鞋子
            JsonData shoes = dt["weaponList"]["shoes"];

            JsonData hollows = dt["other"]["hollows"];
            JsonData stone = null;
            // stoneAttr is optional: a missing key is caught and leaves stone null, which later
            // yields five empty soul stones.
            try
            {
                stone = dt["other"]["stoneAttr"];
            }
            catch (Exception)
            {

            }

            string[] roleString = roleList.ToString().Split(',');
            // Replaces any loadout parsed earlier for this slot, with one entry per
            // comma-separated role.
            UserList[userId].roleEquipmentInfo = new roleEquipmentInfo_[roleString.Length];
            //解析网络上角色装备数据
            for (int i = 0; i < roleString.Length; i++)
            {

                int[] roleInt = AnalysisString(roleString[i]);
                UserList[userId].roleEquipmentInfo[i] = new roleEquipmentInfo_();
                UserList[userId].roleEquipmentInfo[i].id = roleInt[0];
                // An entry with fewer than six parts uses the short layout
                // id_level_hat_clothes_shoes, which has no weapon. Its level is raised, and its
                // weapon is copied from the weapon list below.
                if (roleInt.Length < 6)
                {
                    isVirtual = true;
                    // The level is raised by 15 and capped at 50, and the cap applies once the
                    // level plus 20 passes 50. Level 10 gives 25, level 30 gives 45, and level 31
                    // gives 50.
                    UserList[userId].roleEquipmentInfo[i].level = roleInt[1] + 20 <= 50 ? roleInt[1] + 15 : 50;
                    UserList[userId].roleEquipmentInfo[i].weaponId = 0;
                    UserList[userId].roleEquipmentInfo[i].hatId = roleInt[2];
                    UserList[userId].roleEquipmentInfo[i].clothesId = roleInt[3];
                    UserList[userId].roleEquipmentInfo[i].shoesId = roleInt[4];
                }
                else
                {
                    // Six or more parts use the full layout id_level_weapon_hat_clothes_shoes, and
                    // any parts past the sixth are ignored.
                    isVirtual = false;
                    UserList[userId].roleEquipmentInfo[i].level = roleInt[1];
                    UserList[userId].roleEquipmentInfo[i].weaponId = roleInt[2];
                    UserList[userId].roleEquipmentInfo[i].hatId = roleInt[3];
                    UserList[userId].roleEquipmentInfo[i].clothesId = roleInt[4];
                    UserList[userId].roleEquipmentInfo[i].shoesId = roleInt[5];
                }
            }


            // Each weapon entry is roleId_id_level.
            string[] weaponString = weapon.ToString().Split(',');
            //定义装备武器数组
            UserList[userId].weapon = new EquipmentInfo_[weaponString.Length];
            //解析网络上数据
            for (int i = 0; i < weaponString.Length; i++)
            {


                int[] weaponInt = AnalysisString(weaponString[i]);
                UserList[userId].weapon[i] = new EquipmentInfo_();
                UserList[userId].weapon[i].roleId = weaponInt[0];
                UserList[userId].weapon[i].id = weaponInt[1];
                UserList[userId].weapon[i].Level = weaponInt[2];
            }
            //更新角色武器ID
            if (isVirtual)
            {
                // This runs only when the last role entry used the short layout. The first three
                // roles take the weapon ids of the first three weapon entries by position, so both
                // lists need at least three entries.
                for (int i = 0; i < 3; i++)
                {
                    UserList[userId].roleEquipmentInfo[i].weaponId = UserList[userId].weapon[i].id;
                }
            }
            // hat, clothes and shoes may be empty strings. In that case the slot's array is left
            // as it was (null on a fresh slot), and FindEquipmentInfo gives level 0 for a null
            // array.
            if (hat.ToString() != string.Empty)
            {
                string[] hatString = hat.ToString().Split(',');
                //定义装备帽子数组
                UserList[userId].hat = new EquipmentInfo_[hatString.Length];
                for (int i = 0; i < hatString.Length; i++)
                {
                    int[] hatInt = AnalysisString(hatString[i]);
                    UserList[userId].hat[i] = new EquipmentInfo_();
                    UserList[userId].hat[i].roleId = hatInt[0];
                    UserList[userId].hat[i].id = hatInt[1];
                    UserList[userId].hat[i].Level = hatInt[2];
                }
            }
            if (clothes.ToString() != string.Empty)
            {
                string[] clothesString = clothes.ToString().Split(',');
                //定义装备衣服数组
                UserList[userId].clothes = new EquipmentInfo_[clothesString.Length];
                for (int i = 0; i < clothesString.Length; i++)
                {
                    int[] clothesInt = AnalysisString(clothesString[i]);
                    UserList[userId].clothes[i] = new EquipmentInfo_();
                    UserList[userId].clothes[i].roleId = clothesInt[0];
                    UserList[userId].clothes[i].id = clothesInt[1];
                    UserList[userId].clothes[i].Level = clothesInt[2];
                }
            }
            if (shoes.ToString() != string.Empty)
            {
                string[] shoesString = shoes.ToString().Split(',');
                //定义装备鞋子数组
                UserList[userId].shoes = new EquipmentInfo_[shoesString.Length];
                for (int i = 0; i < shoesString.Length; i++)
                {
                    int[] shoesInt = AnalysisString(shoesString[i]);
                    UserList[userId].shoes[i] = new EquipmentInfo_();
                    UserList[userId].shoes[i].roleId = shoesInt[0];
                    UserList[userId].shoes[i].id = shoesInt[1];
                    UserList[userId].shoes[i].Level = shoesInt[2];
                }
            }
            // Each hollow entry is an id_level pair.
            string[] hollowsString = hollows.ToString().Split(',');
            UserList[userId].hollows = new OtherInfo_[hollowsString.Length];
            for (int i = 0; i < hollowsString.Length; i++)
            {
                int[] hollowsInt = AnalysisString(hollowsString[i]);
                UserList[userId].hollows[i] = new OtherInfo_();
                UserList[userId].hollows[i].id = hollowsInt[0];
                UserList[userId].hollows[i].Level = hollowsInt[1];
            }

            // Starts as five empty slots. A non-empty stoneAttr replaces it with one stone per
            // entry, placed by entry position rather than by the entry's first part.
            UserList[userId].soulStone = new SoulStone[5];
            if (null != stone && stone.ToString() != string.Empty)
            {
                string[] stoneString = stone.ToString().Split(',');
                UserList[userId].soulStone = new SoulStone[stoneString.Length];
                for (int i = 0; i < stoneString.Length; i++)
                {
                    // Each stone entry is the role index followed by nine parts, read in order as
                    // attack, crit, critDamage, hp, def, dodge, hp5s, mp5s and blood. Any extra
                    // parts are ignored.
                    int[] stoneInt = AnalysisString(stoneString[i]);
                    UserList[userId].soulStone[i] = new SoulStone();
                    UserList[userId].soulStone[i].attack = stoneInt[1];
                    UserList[userId].soulStone[i].crit = stoneInt[2];
                    UserList[userId].soulStone[i].critDamage = stoneInt[3];
                    UserList[userId].soulStone[i].hp = stoneInt[4];
                    UserList[userId].soulStone[i].def = stoneInt[5];
                    UserList[userId].soulStone[i].dodge = stoneInt[6];
                    UserList[userId].soulStone[i].hp5s = stoneInt[7];
                    UserList[userId].soulStone[i].mp5s = stoneInt[8];
                    UserList[userId].soulStone[i].blood = stoneInt[9];
                }
            }
            else
            {
                // Without stone data every slot is filled, so CalculateRoleInfo finds a stone for
                // role ids 0 to 4.
                for (int i = 0; i < 5; i++)
                {
                    UserList[userId].soulStone[i] = new SoulStone();
                }
            }
            // Runs only for status 1, so a failed reply builds no roleInfo and does not start the
            // fight.
            CalculateRoleInfo();

        }
        else
        {
            Debug.Log("返回值不对");
        }

    }

    /// <summary>
    /// 计算角色属性
    /// </summary>
    private void CalculateRoleInfo()
    {
        // Role ids come from the list reply, not from the loadout. roleInfo therefore has one
        // entry per id in the list entry, even when the loadout holds more roles.
        int[] roleId = UserList[userId].roleId;
        roleInfo = new roleInfo_[roleId.Length];

        for (int i = 0; i < roleId.Length; i++)
        {
            roleInfo[i] = new roleInfo_();
            roleInfo[i].id = roleId[i];
        }


        // Matches roles in a single forward pass: j advances only when the next equipment entry
        // has the id that roleInfo[j] is waiting for, so both lists must order roles the same way.
        // Example: ids [0, 2] against equipment for roles 0, 1 and 2 fill roleInfo[0] from entry 0
        // and roleInfo[1] from entry 2. An id with no entry leaves that entry and every later one
        // at level 0.
        int j = 0;
        for (int i = 0; i < UserList[userId].roleEquipmentInfo.Length; i++)
        {
            if (roleInfo[j].id == UserList[userId].roleEquipmentInfo[i].id)
            {

                roleInfo[j].level = UserList[userId].roleEquipmentInfo[i].level;
                roleInfo[j].weaponId = UserList[userId].roleEquipmentInfo[i].weaponId;
                roleInfo[j].hatId = UserList[userId].roleEquipmentInfo[i].hatId;
                roleInfo[j].clothesId = UserList[userId].roleEquipmentInfo[i].clothesId;
                roleInfo[j].shoesId = UserList[userId].roleEquipmentInfo[i].shoesId;
                j++;
            }
            // Stops once every role id has been matched; without this check, roleInfo[j] would be
            // read past its end.
            if (j == roleInfo.Length)
            {
                break;
            }
        }

        for (int i = 0; i < roleInfo.Length; i++)
        {
            // Gear levels are looked up by role id and item id together, so the same item id on
            // another role does not count.
            roleInfo[i].weaponLevel = FindEquipmentInfo(roleInfo[i].id, roleInfo[i].weaponId, UserList[userId].weapon);
            roleInfo[i].hatLevel = FindEquipmentInfo(roleInfo[i].id, roleInfo[i].hatId, UserList[userId].hat);
            roleInfo[i].clothesLevel = FindEquipmentInfo(roleInfo[i].id, roleInfo[i].clothesId, UserList[userId].clothes);
            roleInfo[i].shoesLevel = FindEquipmentInfo(roleInfo[i].id, roleInfo[i].shoesId, UserList[userId].shoes);
            //暂时共享
            roleInfo[i].hollows = UserList[userId].hollows;
        }
        for (int i = 0; i < roleInfo.Length; i++)
        {
            // The role id doubles as the index into the soul stone array, so role 2 takes the
            // third stone entry. An id outside the array, or a null slot, gets a fresh empty
            // stone.
            int stoneIndex = roleInfo[i].id;
            SoulStone[] stones = UserList[userId].soulStone;
            if (stones != null && stoneIndex >= 0 && stoneIndex < stones.Length && stones[stoneIndex] != null)
            {
                roleInfo[i].soulStone = stones[stoneIndex];
            }
            else
            {
                roleInfo[i].soulStone = new SoulStone();
            }

        }
        for (int i = 0; i < roleInfo.Length; i++)
        {
            ATMData atm = new ATMData();
            // RolesManager computes the attributes from the assembled entry; only hp, mp, attack,
            // crit, hit and dodge are copied back.
            atm = RolesManager.Instances.CalculateRoleAttribute(roleInfo[i]);
            roleInfo[i].hp = atm.hp;
            roleInfo[i].mp = atm.mp;
            roleInfo[i].attack = atm.attack;
            roleInfo[i].crit = atm.crit;
            roleInfo[i].hit = atm.hit;
            roleInfo[i].dodge = atm.dodge;
        }

        

        // Called last, after every entry has its attributes.
        PVPInterfaceManager.Instances.EnterFightScene();
    }

    private void dbug()
    {
        for (int i = 0; i < roleInfo.Length; i++)
        {
            Debug.Log(
                roleInfo[i].id + ":" +
                roleInfo[i].level + "," +
                roleInfo[i].weaponId + ":" +
                roleInfo[i].weaponLevel + "," +
                roleInfo[i].shoesId + ":" +
                roleInfo[i].shoesLevel + "," +
                roleInfo[i].attack + "," +
                roleInfo[i].hp + "," +
                roleInfo[i].dodge + "," +
                roleInfo[i].mp + "," +
                roleInfo[i].clothesId + "," +
                roleInfo[i].clothesLevel + "," +
                roleInfo[i].soulStone.attack + "," +
                roleInfo[i].soulStone.def);
        }
    }

    /// <summary>
    ///  提交结果
    /// </summary>
    /// <param name="count"></param>
    /// <param name="power"></param>
    /// <param name="result"></param>
    public void SendResult(int count, int power, int result)
    {
        // Forwards straight to AldeniaManager.self and keeps no local record.
        AldeniaManager.self.addPvpScore(count, power, result);
    }

    /// <summary>
    /// 获取排行榜
    /// </summary>
    /// <param name="offset"></param>
    /// <param name="limit"></param>
    public void GetPvPRank(int offset, int limit)
    {
        // offset and limit reach only the Android call; the other path always sends the same
        // ranking request.
        if (Loading.isAndroid)
        {
            AldeniaManager.self.getPvpRank(offset, limit);
        }
        else
        {
            string url = GetUrlString(getRankUrl);
            // Only a null result switches to the built-in sample ranking; an empty text is handed
            // to the parser as it is.
            if (url == null)
            {
                Debug.Log("网络延迟高，没有获取到数据");
                url ="{\"status\":1,\"data\":[{\"uid\":\"258682951\",\"roleId\":\"0_-1_-1\",\"nickname\":\"测试玩家\",\"icon\":1,\"vip\":false,\"power\":59980,\"score\":\"80\",\"rank\":2},{\"uid\":\"254425766\",\"roleId\":\"0_-1_-1\",\"nickname\":\"name\",\"icon\":0,\"vip\":\"0\",\"power\":35000,\"score\":\"99\",\"rank\":1},{\"uid\":\"254425765\",\"roleId\":\"0_-1_-1\",\"nickname\":\"name\",\"icon\":0,\"vip\":false,\"power\":46200,\"score\":90,\"rank\":11},{\"uid\":\"2544325765\",\"roleId\":\"0_-1_-1\",\"nickname\":\"1\",\"icon\":0,\"vip\":false,\"power\":46200,\"score\":90,\"rank\":11},{\"uid\":\"2543425765\",\"roleId\":\"0_-1_-1\",\"nickname\":\"1\",\"icon\":0,\"vip\":false,\"power\":46200,\"score\":90,\"rank\":12},{\"uid\":\"254425766\",\"roleId\":\"0_-1_-1\",\"nickname\":\"name\",\"icon\":0,\"vip\":false,\"power\":46200,\"score\":90,\"rank\":22},{\"uid\":\"254425767\",\"roleId\":\"0_-1_-1\",\"nickname\":\"name\",\"icon\":0,\"vip\":false,\"power\":46200,\"score\":90,\"rank\":3},{\"uid\":\"254425768\",\"roleId\":\"0_-1_-1\",\"nickname\":\"name\",\"icon\":0,\"vip\":false,\"power\":46200,\"score\":90,\"rank\":4},{\"uid\":\"254425769\",\"roleId\":\"0_-1_-1\",\"nickname\":\"name\",\"icon\":0,\"vip\":false,\"power\":46200,\"score\":90,\"rank\":5},{\"uid\":\"254425770\",\"roleId\":\"0_-1_-1\",\"nickname\":\"name\",\"icon\":0,\"vip\":false,\"power\":46200,\"score\":90,\"rank\":6},{\"uid\":\"254425771\",\"roleId\":\"0_-1_-1\",\"nickname\":\"name\",\"icon\":0,\"vip\":false,\"power\":46200,\"score\":90,\"rank\":7},{\"uid\":\"254425772\",\"roleId\":\"0_-1_-1\",\"nickname\":\"name\",\"icon\":0,\"vip\":false,\"power\":46200,\"score\":90,\"rank\":8},{\"uid\":\"254425773\",\"roleId\":\"0_-1_-1\",\"nickname\":\"name\",\"icon\":0,\"vip\":false,\"power\":46200,\"score\":90,\"rank\":9},{\"uid\":\"254425774\",\"roleId\":\"0_-1_-1\",\"nickname\":\"name\",\"icon\":0,\"vip\":false,\"power\":46200,\"score\":90,\"rank\":10}]}";
            }
            AnalysisRankData(url);
        }

    }

    /// <summary>
    /// 解析排行榜数据
    /// </summary>
    /// <param name="value"></param>
    public void AnalysisRankData(string value)
    {
        JsonData jd = JsonMapper.ToObject(value);
        if ((int)jd["status"] == 1)
        {
            JsonData dt = jd["data"];
            // Each entry is placed by its own rank rather than its position in the reply, so rank
            // 3 goes to RankList[2] whatever order the entries arrive in.
            for (int i = 0; i < dt.Count; i++)
            {
                // rank must be a JSON integer, because the cast throws on a string.
                int rank = (int)dt[i]["rank"];
                // Ranks outside 1 to 10 are skipped. When two entries share a rank the later one
                // overwrites the slot, and a rank missing from the reply leaves its slot as it
                // was.
                if (rank > 10 || rank < 1 || rank > RankList.Length)
                {
                    continue;
                }
                int j = (int)dt[i]["rank"] - 1;
                RankList[j] = new EnemyPlayerData();
                RankList[j].uid = dt[i]["uid"].ToString();
                RankList[j].nickname = dt[i]["nickname"].ToString();
                try
                {
                    RankList[j].icon = (int)dt[i]["icon"];
                }
                catch (Exception)
                {
                    // A string icon is parsed here; unlike in the user list, a non-numeric icon
                    // throws instead of getting a random value.
                    RankList[j].icon = int.Parse(dt[i]["icon"].ToString());
                }

                // Matched exactly against "True", so a JSON true counts as VIP, but a string such
                // as "0" or a lower-case "true" does not.
                RankList[j].vip = dt[i]["vip"].ToString() == "True" ? true : false;

                try
                {
                    RankList[j].power = (int)dt[i]["power"];
                }
                catch
                {
                    RankList[j].power = int.Parse(dt[i]["power"].ToString());
                }
                RankList[j].Rank = (int)dt[i]["rank"];
                // The same two-pass -1 filtering as in AnalysisUsersList.
                int count = 0;
                int[] id = AnalysisString(dt[i]["roleId"].ToString());
                for (int k = 0; k < id.Length; k++)
                {
                    if (id[k] != -1)
                    {
                        count++;
                    }
                }
                RankList[j].roleId = new int[count];
                count = 0;
                for (int k = 0; k < id.Length; k++)
                {
                    if (id[k] != -1)
                    {
                        RankList[j].roleId[count++] = id[k];
                    }
                }
            }
            // The list UI is rebuilt and the panel shown only for status 1, after all entries are
            // parsed.
            PVPInterfaceManager.Instances.InitRankList();
            PVPInterfaceManager.Instances.RankPanel.SetActive(true);
        }
        else
        {
            Debug.Log("竞技场返回值错误");
        }
    }

    /// <summary>
    /// 从服务器返回的字符串转换成整型数组
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    private int[] AnalysisString(string value)
    {
        // Splits on '_' and parses each part, so "4_1_0" gives [4, 1, 0]. int.Parse throws on an
        // empty or non-numeric part, so callers get an exception rather than a partial array.
        string[] Strings = value.Split('_');
        int[] Ints = new int[Strings.Length];
        for (int i = 0; i < Strings.Length; i++)
        {
            Ints[i] = int.Parse(Strings[i]);
        }
        return Ints;
    }

    private int FindEquipmentInfo(int roleId, int equipmentId, EquipmentInfo_[] e)
    {
        // Returns the level of the entry that matches both role id and item id. A null array or no
        // match gives 0, and when several entries match, the last one wins.
        if (e == null)
        {
            return 0;
        }
        int count = 0;
        for (int i = 0; i < e.Length; i++)
        {
            if (e[i].roleId == roleId && e[i].id == equipmentId)
            {
                count = e[i].Level;
            }
        }
        return count;
    }

    private int FindOtherInfo(int OtherId, OtherInfo_[] o)
    {
        // The same last-match-wins lookup, by id alone; o must not be null.
        int count = 0;
        for (int i = 0; i < o.Length; i++)
        {
            if (o[i].id == OtherId)
            {
                count = o[i].Level;
            }
        }
        return count;
    }

    #region PVP

    /// <summary>
    /// 修改用户昵称
    /// </summary>
    /// <param name="name"></param>
    public void UpdateNickname(string name)
    {
        // Only forwards the name; no check is done locally.
        AldeniaManager.self.updateNickName(name);
    }

    /// <summary>
    /// 解析修改昵称结果
    /// </summary>
    /// <param name="value"></param>
    public void AnalysisNickName(string value)
    {
        JsonData jd = JsonMapper.ToObject(value);
        // On status 1 the nickname from the reply, not the one sent, is passed on; any other
        // status shows the retry tip.
        if ((int)jd["status"] == 1)
        {
            Debug.Log("修改成功");
            PvPFirstEnterSet.Instances.UpdateNickNameSuccess(jd["nickname"].ToString());
        }
        else
        {
            Debug.Log("修改失败");
            TipsWindow.Instances.CreatTips("该昵称不能使用，请重新输入！");
        }
    }

    #endregion

    #region 数据交互

    /// <summary>
    /// 重置所有PVP数据
    /// </summary>
    /// <param name="time"></param>
    public void FreeChallengeNum(string time)
    {
        // Resets only when time differs from the stored value, so a repeat call with the same
        // value changes nothing. The very first call resets unless time equals the default.
        if (time != PlayerPrefs.GetString("PVPDayOfYear", "000000"))
        {
            ResetChallengeNum();
            PlayerPrefs.SetString("PVPDayOfYear", time);
            // Clears the reward flags for ids 0 to 3 only.
            for (int i = 0; i < 4; i++)
            {
                ResetRecordGot(i);
            }
            // ResetReceive also toggles buttons on PVPInterfaceManager, so that instance must
            // exist whenever a new day is detected.
            ResetReceive();
            ResetChallengeTimes();
            ResetChallengeWin();
            ResetBuyTimes();
        }
    }

    /// <summary>
    /// 重置已挑战排名奖励领取状态（每次登陆后）
    /// </summary>
    /// <param name="id"></param>
    public void ResetRecordGot(int id)
    {
        PlayerPrefs.SetInt("PVPChallengeGot" + id, 0);
    }

    /// <summary>
    /// 记录已挑战排名奖励领取状态
    /// </summary>
    /// <param name="id"></param>
    public void RecordGot(int id)
    {
        PlayerPrefs.SetInt("PVPChallengeGot" + id, 1);
    }

    /// <summary>
    /// 重置每日一次排名领取奖励
    /// </summary>
    public void ResetReceive()
    {
        PlayerPrefs.SetInt("PVPCanRecive", 0);
        // Shows the claim button and hides the claimed marker, to match the cleared flag.
        PVPInterfaceManager.Instances.BtnGet.SetActive(true);
        PVPInterfaceManager.Instances.Geted.SetActive(false);
    }

    /// <summary>
    /// 排行榜奖励领取
    /// </summary>
    public void ReceiveRankAward()
    {
        PVPInterfaceManager.Instances.BtnGet.SetActive(false);
        PVPInterfaceManager.Instances.Geted.SetActive(true);
        // After this, QueryCanRecive reports false until the next ResetReceive.
        PlayerPrefs.SetInt("PVPCanRecive", 1);
    }

    /// <summary>
    /// 查询排名奖励
    /// </summary>
    /// <returns></returns>
    public bool QueryCanRecive()
    {

        // A missing key reads as 0, so a player who has never claimed can claim.
        return PlayerPrefs.GetInt("PVPCanRecive") == 0 ? true : false;
    }

    /// <summary>
    /// 查询排名当前已领取奖励
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool QueryGot(int id)
    {
        // Only a stored 1 counts as claimed, and a missing key reads as 0.
        return PlayerPrefs.GetInt("PVPChallengeGot" + id) == 1 ? true : false;
    }

    /// <summary>
    /// 每日随机（免费）挑战5次
    /// </summary>
    /// <returns></returns>
    public int QueryChallengeNum()
    {
        // Reads 0 until FreeChallengeNum first detects a new day and sets it to 5.
        return PlayerPrefs.GetInt("PVPChallengeNum", 0);
    }

    /// <summary>
    /// 增加挑战次数
    /// </summary>
    public void AddChallengeNum(int num)
    {
        // num is added without a cap, and a negative num lowers the count.
        int times = PlayerPrefs.GetInt("PVPChallengeNum", 0);
        times += num;
        PlayerPrefs.SetInt("PVPChallengeNum", times);
    }

    /// <summary>
    /// 重置挑战次数
    /// </summary>
    private void ResetChallengeNum()
    {
        // Five free challenges per day; ResetChallengeNum is called only from FreeChallengeNum.
        PlayerPrefs.SetInt("PVPChallengeNum", 5);
    }

    /// <summary>
    /// 减少挑战次数
    /// </summary>
    public void DecChallengeNum()
    {
        // Not clamped, so a count of 0 becomes -1.
        int times = PlayerPrefs.GetInt("PVPChallengeNum", 0);
        times--;
        PlayerPrefs.SetInt("PVPChallengeNum", times);
    }

    /// <summary>
    /// 查询挑战总次数
    /// </summary>
    /// <returns></returns>
    public int QueryChallengeTimes()
    {
        // A running total separate from the free count: AddChallengeTimes raises it, and
        // FreeChallengeNum clears it on each new day.
        return PlayerPrefs.GetInt("PVPChallengeTimes", 0);
    }

    /// <summary>
    /// 记录挑战次数
    /// </summary>
    public void AddChallengeTimes()
    {
        int times = PlayerPrefs.GetInt("PVPChallengeTimes", 0);
        times++;
        PlayerPrefs.SetInt("PVPChallengeTimes", times);
    }

    /// <summary>
    /// 重置挑战次数
    /// </summary>
    public void ResetChallengeTimes()
    {
        PlayerPrefs.SetInt("PVPChallengeTimes", 0);

    }

    /// <summary>
    /// 查询挑战胜利数
    /// </summary>
    /// <returns></returns>
    public int QueryChallengeWin()
    {
        // PVPFail clears this on every loss and FreeChallengeNum clears it on each new day, so it
        // counts wins since the later of those two.
        return PlayerPrefs.GetInt("PVPChallengeWin", 0);
    }

    /// <summary>
    /// 添加挑战胜利数量
    /// </summary>
    public void AddChallengeWin()
    {
        int win = PlayerPrefs.GetInt("PVPChallengeWin", 0);
        win++;
        PlayerPrefs.SetInt("PVPChallengeWin", win);
    }

    /// <summary>
    /// 重置挑战胜利次数
    /// </summary>
    public void ResetChallengeWin()
    {
        PlayerPrefs.SetInt("PVPChallengeWin", 0);
        
    }

    /// <summary>
    /// 检查网络
    /// </summary>
    /// <returns></returns>
    public bool CheckNetwork()
    {
        // Reports only the device's link state; a reachable network does not mean the server
        // answers.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 记录购买挑战次数
    /// </summary>
    public void SaveBuyTimes()
    {
        // Stores a flag of 1 rather than a count, so repeated purchases still read as 1.
        PlayerPrefs.SetInt("BuyChallengeTimes", 1);
    }

    /// <summary>
    /// 查询购买挑战次数
    /// </summary>
    /// <returns></returns>
    public int QueryBuyTimes()
    {
        // Reads 0 when the key was never set.
        return PlayerPrefs.GetInt("BuyChallengeTimes");
    }

    /// <summary>
    /// 重置购买挑战次数
    /// </summary>
    public void ResetBuyTimes()
    {
        PlayerPrefs.SetInt("BuyChallengeTimes", 0);
    }

    public string GetUrlString(string url)
    {
        // Blocks the calling thread in a spin loop until the request completes or 3 seconds pass,
        // as StandardTime does, so the frame does not advance meanwhile. The WWW object stays in
        // the field until the next request disposes it, and a request not done gives no text.
        if (www != null) www.Dispose();
        www = new WWW(url);
        float startTime = Time.realtimeSinceStartup;
        do
        {

        } while (!www.isDone && Time.realtimeSinceStartup - startTime <= 3f);
        return www.text;
    }
    #endregion
}
