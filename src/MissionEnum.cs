/// <summary>
/// Mission goals: kill all enemies, or kill the boss.
/// </summary>
public enum MissionEnum
{
    KillAll,
    KillBoss
}
