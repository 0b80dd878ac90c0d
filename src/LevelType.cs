/// <summary>
/// Stage kinds; a SaveGuarder stage is the one with the Guarder escort.
/// </summary>
public enum LevelType
{
    Newerguide,
    SaveGuarder,
    KillAll,
    KillBoss
}
