using UnityEngine;

/// <summary>
/// The sign-in of the 360 channel: the sign-in SDK answers AldeniaManager.LoginQHSuccess.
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
        using (AndroidJavaClass login = new AndroidJavaClass("com.aldenia.sanliuling.Login"))
        {
            login.CallStatic("login", AldeniaManager.self.gameObject.name, "LoginQHSuccess");
        }
    }
}
