/// <summary>
/// The goods GoodsManager counts; each member name is also the PlayerPrefs key of its count.
/// </summary>
public enum GoodsName
{
    Diamond,
    Gold,
    BigBook,
    SmallBook,
    WeaponStone,
    PurpleS,
    BlueS,
    RedS,
    GreenS,
    YellowS,
    ReLiveStone,
    BlueBook,
    PurpleBook,
    YellowBook
}
