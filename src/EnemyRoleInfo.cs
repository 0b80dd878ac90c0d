using UnityEngine.UI;

/// <summary>
/// An opponent's card in the arena.
/// </summary>
[System.Serializable]
public class EnemyRoleInfo
{
    public Image HeadImage;
    public Text Name;
    public Text Score;
    public Text Power;
    public Image[] RoleHeadImage;
}
