using UnityEngine;

/// <summary>
/// The hero's tracking that CrashSKill and flashSkill switch on and off.
/// </summary>
public class test : MonoBehaviour
{
    public int frame;
}
