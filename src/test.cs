using UnityEngine;

/// <summary>
/// The hero's tracking, which CrashSKill and flashSkill switch on and off: while enabled, the
/// hero turns to the nearest living enemy every frame-th frame.
/// </summary>
public class test : MonoBehaviour
{
    public int frame = 1;

    void Update()
    {
        if (frame <= 0 || Time.frameCount % frame != 0 || !Data.Self)
        {
            return;
        }
        Enemy nearest = Nearest(transform.position);
        if (nearest)
        {
            Vector3 dir = nearest.transform.position - transform.position;
            dir.y = 0;
            if (dir != Vector3.zero)
            {
                transform.rotation = Quaternion.LookRotation(dir);
            }
        }
    }

    /// <summary>The living enemy nearest to position, or null when there is none.</summary>
    public static Enemy Nearest(Vector3 position)
    {
        Enemy nearest = null;
        float best = float.MaxValue;
        foreach (Enemy enemy in Data.Self._Enemys)
        {
            if (!enemy || !enemy.gameObject.activeInHierarchy || enemy._StateEnum == Enemy.StateEnum.Dead)
            {
                continue;
            }
            float d = Vector3.Distance(position, enemy.ThisTF.position);
            if (d < best)
            {
                best = d;
                nearest = enemy;
            }
        }
        return nearest;
    }
}
