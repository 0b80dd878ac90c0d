/// <summary>
/// Where a gift box may open: the start advert on the title screen.
/// </summary>
public static class Tp_GiftBoxPos
{
    public const int StartAd = 1;
}
