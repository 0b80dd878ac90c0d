using UnityEngine;
using DG.Tweening;


public class SnowManager : MonoBehaviour
{
    private static SnowManager instance;

    public GameObject BlessScene;//随机祝福界面
    public GameObject AddGemScene;//镶嵌宝石界面
    public GameObject PackageScene;//仓库界面

    public GameObject IsLocked;//显示“上锁界面”
    public GameObject UnLocked;//显示“开锁界面”
    public GameObject Equip;//显示“装备界面”

    public GameObject Close;//“关闭”按键
    


    public GameObject Barrierlayer;

    /// <summary>
    /// Set before the storage screen opens; PackageManager uses it to choose between Equip and the
    /// lock buttons.
    /// </summary>
    public static bool inAddGemScene;//从镶嵌宝石界面打开仓库时为true



    public static SnowManager getInstance()
    {
        if (instance == null)
            instance = FindObjectOfType(typeof(SnowManager)) as SnowManager;
        return instance;
    }

    void Awake()
    {
        // Overwrites the cached instance, so the most recent one to wake wins.
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
       
    }


    // Update is called once per frame
    void Update()
    {
       
    }
}
