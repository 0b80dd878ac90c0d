using UnityEngine;

/// <summary>
/// The armament fusion screen (MainUI.HollowsFace).
/// </summary>
public class HollowsInterface : MonoBehaviour
{
    public static HollowsInterface self;
    public GameObject BuyStonePanel;

    public void SelectHollows(int index)
    {
    }

    public void UpdateStone()
    {
    }
}
