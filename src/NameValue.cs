/// <summary>
/// What a card of RotateCard holds; the names are also the values in the jgfp table and the
/// indexes of the card sprites.
/// </summary>
public enum NameValue
{
    coin,
    key,
    multiple
}
