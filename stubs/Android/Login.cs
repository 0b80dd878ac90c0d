// Stand-in of the 360 channel's sign-in SDK (Java class com.aldenia.sanliuling.Login). Sign-in
// is not rebuilt: every sign-in succeeds, answered on the named callback.
using com.unity3d.player;

namespace com.aldenia.sanliuling
{
    public static class Login
    {
        public static void login(string objectName, string callback)
        {
            UnityPlayer.UnitySendMessage(objectName, callback, "");
        }
    }
}
