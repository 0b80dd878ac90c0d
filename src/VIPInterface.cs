using UnityEngine;

/// <summary>
/// The VIP offer screen (UIManager.VIPFace). Whoever opens it sets oripage, the page the charge
/// log names; IsGaming says it was opened in a fight. VIP is bought through pay point 25 and
/// shows as owned once the isVip save key is set.
/// </summary>
public class VIPInterface : MonoBehaviour
{
    public static string oripage = string.Empty;//打开VIP界面的页面
    public static bool IsGaming;//战斗中
    public GameObject BtnBuy;//购买按钮
    public GameObject Owned;//已开通

    void OnEnable()
    {
        bool vip = PlayerPrefs.GetString("isVip") == "true";
        BtnBuy.SetActive(!vip);
        Owned.SetActive(vip);
    }

    public void ButtBuy()
    {
        PopWindow.Instance.SetPayPoint(25, string.Empty);
    }

    public void Exit()
    {
        gameObject.SetActive(false);
    }
}
