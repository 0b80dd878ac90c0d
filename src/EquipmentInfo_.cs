/// <summary>
/// A weapon, hat, clothes or shoes of an arena player: whose it is, its id and level.
/// </summary>
public class EquipmentInfo_
{
    public int roleId;
    public int id;
    public int Level;
}
