/// <summary>
/// How a hit moves an enemy; hitFly knocks it into the air (the Animator state of that name).
/// </summary>
public enum EnemyHurtType
{
    normalHurt,
    hitFly,
    down,
    flyToDown
}
