/// <summary>
/// Buff kinds; Poison is the only one this enum declares.
/// </summary>
public enum BuffEnum
{
    Poison
}
