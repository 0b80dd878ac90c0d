using UnityEngine;

/// <summary>
/// The loading screen: loads the scene named in Names.
/// </summary>
public class LoadInterface : MonoBehaviour
{
    public static string Names = string.Empty;//要加载的场景
    public static bool isExit;//离开战斗
    public static bool isFirst;
}
