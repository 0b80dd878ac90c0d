/// <summary>
/// A card's content: its NameValue kind and the amount of it.
/// </summary>
public struct CardData
{
    public NameValue key;
    public int value;
}
