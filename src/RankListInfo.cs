using UnityEngine.UI;

/// <summary>
/// A row of the arena rank list.
/// </summary>
[System.Serializable]
public class RankListInfo
{
    public Text Name;
    public Text Power;
}
