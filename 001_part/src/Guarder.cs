using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The one escorted on a SaveGuarder stage.
/// </summary>
public class Guarder : MonoBehaviour
{
    public static Guarder guarder;
    public int enemyenter;//挡路的敌人数
    public List<GameObject> enemy = new List<GameObject>();
    public float radius;

    public void SetReceiveAttack(int damage)
    {
    }
}
