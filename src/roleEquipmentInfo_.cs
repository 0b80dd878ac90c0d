/// <summary>
/// A hero of an arena player with its level and what it wears.
/// </summary>
public class roleEquipmentInfo_
{
    public int id;
    public int level;
    public int weaponId;
    public int hatId;
    public int clothesId;
    public int shoesId;
}
