/// <summary>
/// The three armour slots, matching ATMData's hat, clothes and shoes arrays.
/// </summary>
public enum Equip
{
    hat,
    clothes,
    shoes
}
