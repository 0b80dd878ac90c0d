/// <summary>
/// The daily reward of the ranks DownEdge to UpEdge, both included.
/// </summary>
[System.Serializable]
public class RankAwardInfo
{
    public int DownEdge;
    public int UpEdge;
    public int Diamond;
    public int Gold;
}
