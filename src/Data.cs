/*
 * Scene-wide singleton holding shared game state: layer masks built from the Enemy and Scene
 * layers, saved player data, per-chapter lists of enemies, turrets, boxes and props, and run
 * counters. Awake publishes Self and clears GameRun. Start then sets GameRun, so code that checks
 * it, such as camera following, waits until Start has run.
 */
using System.Collections.Generic;
using UnityEngine;

public class Data : MonoBehaviour
{
	public static Data Self;

    public Pool UiPool;

    public string address;

    public int curVersion;

    public int nextVersion;

    /// <summary>
    /// 游戏运行
    /// </summary>
    public static bool GameRun;

    public BuildType buildtype;



    #region 层级

    /// <summary>
    /// Layer indices are filled in Awake from LayerMask.NameToLayer and are not serialized.
    /// </summary>
    [System.NonSerialized]
    public int EnemyLayer;
    [System.NonSerialized]
    public int SceneLayer;

    /// <summary>
    /// 射线
    /// </summary>
    [System.NonSerialized]
    public LayerMask PlayerBullentLayerMask;
    [System.NonSerialized]
    public LayerMask EnemyMoveLayerMask;

    [System.NonSerialized]
    public LayerMask PlayerMoveLayerMask;

    #endregion

 
    
    #region 玩家保存数据

    /// <summary>
    /// 玩家等级
    /// </summary>
    [System.NonSerialized]
    public int PlayerLevelSave;
    /// <summary>
    /// 卡牌
    /// </summary>
    [System.NonSerialized]
    public int[] CardLevelSaves;

    #endregion

    #region 章节

    /// <summary>
    /// 该场景的怪物列表
    /// </summary>
    [HideInInspector]
    public List<Enemy> _Enemys;
    /// <summary>
    /// 炮台列表
    /// </summary>
    public List<Enemy> _Batterys;
    /// <summary>
    /// 宝箱怪为管卡的箱子
    /// </summary>
    [HideInInspector]
    public List<Enemy> _Boxs;
    /// <summary>
    /// 暂时没用到，有需求后可以添加不同的种类
    /// </summary>
    public List<Prop> props;

    #endregion

    #region 新手指导
    /// <summary>
    /// This counter is static, so all instances share it and it keeps its value across scene loads.
    /// SceneAnima writes it during guide scenes.
    /// </summary>
    public static int guideCount;

    #endregion

    #region 记录数据

    /// <summary>
    /// 注意从 0 开始
    /// </summary>
    public int CurChapterLevel;
    /// <summary>
    /// 表示游戏是否通关
    /// </summary>
    public bool IsGameWin;
    public int CurKillEnemyNum;
    public int CurKillEnemyHomeNum;
    public int CurEnemyLevel;
    [System.NonSerialized]
    public int CurComboNum;

    #endregion


    [System.NonSerialized]
    Dictionary<int, Transform> iDictionary;

    public static int DodgePre;
    public static int ComboPre;
    public static int ViolentPre;
    public static int HeaveHitPre;
    /// <summary>
    /// 版本打包类型
    /// </summary>
    public enum BuildType
    {
        /// <summary>
        /// 百度
        /// </summary>
        Baidu,
        /// <summary>
        /// 360
        /// </summary>
        S_360,
        /// <summary>
        /// 通用
        /// </summary>
        Tongyong,

    }


    void Awake()
    {
        // Self points to the most recently awakened instance.
        Self = this;
        GameRun = false;
        
        #region 记录层级

        EnemyLayer = LayerMask.NameToLayer("Enemy");
        SceneLayer = LayerMask.NameToLayer("Scene");
        // Each mask sets one bit per layer index. If Enemy were layer 8 and Scene layer 9, the
        // bullet mask would be 256 + 512 = 768, the enemy move mask 256 and the player move mask
        // 512.
        PlayerBullentLayerMask = (1 << EnemyLayer) + (1 << SceneLayer);
        EnemyMoveLayerMask = 1 << EnemyLayer;
        PlayerMoveLayerMask = 1 << SceneLayer;
        

        #endregion

        props = new List<Prop>();
        _Batterys = new List<Enemy>();
    }

    // Use this for initialization
    void Start()
    {
        GameRun = true;
    }
}
