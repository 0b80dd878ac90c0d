/// <summary>
/// What a pickup dropped in a fight gives.
/// </summary>
public enum PropType
{
    Hp,
    Mp,
    Coin,
    Petfood,
    Smallbook,
    Bigbook,
    Duanzaoshi,
    Zuanshi,
    ZiseJz,
    LanseJz,
    JinseJz,
    Weapon
}
