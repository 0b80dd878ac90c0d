using UnityEngine;

/// <summary>
/// The weapon upgrade screen (MainUI.WeaponLvupface).
/// </summary>
public class WeaponLvUpFace : MonoBehaviour
{
    public static WeaponLvUpFace self;
    public Transform Shengji;
    public Transform L0;

    public void UpdateWStone()
    {
    }
}
