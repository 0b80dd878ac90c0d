// Stand-in of the Android player's Java class com.unity3d.player.UnityPlayer: the current
// activity, and UnitySendMessage, by which the Java side answers the game.
namespace com.unity3d.player
{
    /// <summary>A blank Android activity.</summary>
    public class Activity { }

    public static class UnityPlayer
    {
        public static Activity currentActivity { get; } = new Activity();

        public static void UnitySendMessage(string objectName, string method, string message)
        {
            UnityEngine.AndroidBridge.UnitySendMessage(objectName, method, message);
        }
    }
}
