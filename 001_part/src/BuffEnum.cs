public enum BuffEnum
{
    Poison
}
