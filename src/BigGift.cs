/// <summary>
/// The super gift: the page it was opened from, for the logs.
/// </summary>
public class BigGift
{
    public static string oripage = string.Empty;
}
