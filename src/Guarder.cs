using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The one escorted on a SaveGuarder stage (tagged "Guarder"): MoveAI moves it to the WinTrg
/// while no enemy within radius blocks the way, the enemies attack it, and its death fails the
/// stage. Its health shows on FightUI.PlaneBlood. The fight screen leaves a SaveGuarder stage
/// stopped; the escort starts it once that screen is up.
/// </summary>
public class Guarder : MonoBehaviour
{
    public static Guarder guarder;
    public int enemyenter;//挡路的敌人数
    public List<GameObject> enemy = new List<GameObject>();//挡路的敌人
    public float radius;
    public int HP = 1000;
    int curHp;
    bool started;

    void OnEnable()
    {
        guarder = this;
        curHp = HP;
        started = false;
    }

    void OnDisable()
    {
        if (guarder == this)
        {
            guarder = null;
        }
    }

    void Update()
    {
        if (!started && FightUI.fighUI && FightUI.fighUI.gameObject.activeInHierarchy && FightUI.Run)
        {
            started = true;
            FightUI.fighUI.PlaneBlood.value = 1;
            FightUI.fighUI.Continue();
        }
        if (!Data.GameRun)
        {
            return;
        }
        // An enemy within radius blocks the way until it is gone.
        foreach (Enemy e in Data.Self._Enemys)
        {
            if (e && !enemy.Contains(e.gameObject) && Vector3.Distance(e.transform.position, transform.position) - radius <= e.BodyRadius)
            {
                enemy.Add(e.gameObject);
            }
        }
    }

    public void SetReceiveAttack(int damage)
    {
        if (curHp <= 0)
        {
            return;
        }
        curHp -= damage;
        FightUI.fighUI.PlaneBlood.value = Mathf.Max(0, curHp) * 1f / HP;
        if (curHp <= 0)
        {
            Data.GameRun = false;
            FailUI.canRevive = false;
            UIManager.Self.GameFail();
        }
    }
}
