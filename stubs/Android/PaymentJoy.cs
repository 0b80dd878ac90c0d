// Stand-in of the billing SDK com.aldenia.PaymentSdkV2.PaymentJoy. Billing is not rebuilt: every
// charge answers unpaid ("2") through handleResult on the object named in setHandleName,
// getResult answers failed, and getPayInfo answers "1", so the game's genuine-version check
// refuses. Only a test's own call to AnswerPaidForTest makes it answer paid.
using com.unity3d.player;

namespace com.aldenia.PaymentSdkV2
{
    public static class PaymentJoy
    {
        const string Paid = "1", Unpaid = "2";
        static string handleName = "";
        static bool answerPaid;

        /// <summary>For a test of a success path only: the next charges answer paid.</summary>
        public static void AnswerPaidForTest(bool paid) { answerPaid = paid; }

        public static void onCreate(Activity activity) { }
        public static void setHandleName(string name) { handleName = name; }
        public static void doCharge(int chargeIndex) { Answer(); }
        public static void doCharge(int chargeIndex, string channel) { Answer(); }
        static void Answer() { UnityPlayer.UnitySendMessage(handleName, "handleResult", answerPaid ? Paid : Unpaid); }
        public static int getResult(int chargeIndex) { return answerPaid ? 1 : 2; }
        public static string getPayInfo() { return "1"; }
        public static bool isMusicon() { return true; }
        public static bool haveMoreGame() { return false; }
        public static bool IsHaveInternet(Activity activity) { return true; }
        public static void initOperator(Activity activity) { }
        public static void setMobileNet(Activity activity, bool show) { }
        public static void exitGame(Activity activity) { UnityEngine.Debug.Log("exitGame"); }
        public static void pause(Activity activity) { }
        public static void startMoreGame(Activity activity) { }
        public static string getaboutstr() { return "About: an action game. Version 1.0."; }
        public static string gethelpstr() { return "Help: move with the joystick, tap attack and the skills, fill the rage bar."; }
    }
}
