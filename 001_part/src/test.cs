using UnityEngine;

/// <summary>
/// The hero's tracking, which CrashSKill and flashSkill switch on and off: while enabled, the
/// hero turns to the nearest enemy every frame-th frame.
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
        Enemy nearest = null;
        float best = float.MaxValue;
        foreach (Enemy enemy in Data.Self._Enemys)
        {
            float d = enemy ? Vector3.Distance(enemy.transform.position, transform.position) : float.MaxValue;
            if (d < best)
            {
                best = d;
                nearest = enemy;
            }
        }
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
}
