/// <summary>
/// What the hero's next click in the intro aims at.
/// </summary>
public enum clickEnum
{
    none,
    skillPoint,
    guidePoint
}
