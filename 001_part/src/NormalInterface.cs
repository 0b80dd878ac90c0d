using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The stage select screen (MainUI.NormalFace).
/// </summary>
public class NormalInterface : MonoBehaviour
{
    public static NormalInterface self;
    public static int CurrPoint;
    public static int PassPoint;
    public static int BossGuanqia;//0: 不是Boss关
    public static bool isSpecialGiftBox;
    public Text tip;
    public int[] chanllengeTimes;
}
