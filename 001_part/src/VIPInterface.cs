using UnityEngine;

/// <summary>
/// The VIP offer screen (UIManager.VIPFace).
/// </summary>
public class VIPInterface : MonoBehaviour
{
    public static string oripage = string.Empty;//打开VIP界面的页面
    public static bool IsGaming;//战斗中
}
