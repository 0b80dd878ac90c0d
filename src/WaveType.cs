/// <summary>
/// The kinds of enemy wave: normal, elite and boss.
/// </summary>
public enum WaveType
{
    normal,
    elite,
    boss
}
