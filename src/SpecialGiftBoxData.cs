/// <summary>
/// A special gift box's gift, face, times and probability values.
/// </summary>
public class SpecialGiftBoxData
{
    public int giftId;
    public int faceId;
    public int times;
    public int probability;
}
