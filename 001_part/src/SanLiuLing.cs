using UnityEngine;

/// <summary>
/// The sign-in of the 360 channel.
/// </summary>
public class SanLiuLing : MonoBehaviour
{
    public static SanLiuLing instance;

    void Awake()
    {
        instance = this;
    }

    public void Log()
    {
    }
}
