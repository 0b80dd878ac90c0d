/// <summary>
/// The directions a move or push can take, with none.
/// </summary>
public enum direction
{
    none,
    up,
    down,
    left,
    right,
    forward,
    back
}
