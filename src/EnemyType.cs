/// <summary>
/// Six enemy kinds, among them Boss, miniBoss, BattlePlayer, Paotai and Box.
/// </summary>
public enum EnemyType
{
    normal,
    Boss,
    miniBoss,
    BattlePlayer,
    Paotai,
    Box
}
