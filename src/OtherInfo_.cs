/// <summary>
/// An armament piece or talent of an arena player: its id (0-based) and level.
/// </summary>
public class OtherInfo_
{
    public int id;
    public int Level;
}
