/// <summary>
/// The two sides a bullet can belong to: Player or Enemy.
/// </summary>
public enum BulletType
{
    Player,
    Enemy
}
