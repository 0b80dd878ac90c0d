using UnityEngine;

/// <summary>
/// The hero level-up screen (MainUI.LevelUpFace).
/// </summary>
public class LvUpInterface : MonoBehaviour
{
    public static LvUpInterface self;
    public Transform LVUPEffect;
    public Transform L0;

    public void UpdateBook()
    {
    }
}
