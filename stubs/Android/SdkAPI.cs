// Stand-in of the game-center SDK com.aldenia.gamecenter.sdk.offline.api.SdkAPI (account, online
// parameters, CD keys, mail, ranks). It answers from a small state of its own, with data from
// sdkdata.json beside it, and sends each named callback to the game object that holds the
// game's AldeniaManager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;
using com.unity3d.player;

namespace com.aldenia.gamecenter.sdk.offline.api
{
    public static class SdkAPI
    {
        /// <summary>The object that gets the answers, when initAPIT names none.</summary>
        const string DefaultReceiver = "AldeniaManager";
        static string receiver = DefaultReceiver;
        static JsonObject data;
        static readonly HashSet<string> usedKeys = new HashSet<string>();

        static JsonObject Data
        {
            get
            {
                if (data == null)
                    data = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "sdkdata.json"))).AsObject();
                return data;
            }
        }

        /// <summary>Forgets the CD keys redeemed so far: a new server, for tests.</summary>
        public static void Reset() { usedKeys.Clear(); data = null; receiver = DefaultReceiver; }

        static void Send(string callback, string text) { UnityPlayer.UnitySendMessage(receiver, callback, text); }

        public static void initAPIT(Activity activity, int appId, string objectName)
        {
            receiver = string.IsNullOrEmpty(objectName) ? DefaultReceiver : objectName;
        }
        public static string getChannelId() { return (string)Data["channelId"]; }
        public static string getUid() { return (string)Data["uid"]; }
        public static string getNickNameT() { return (string)Data["nickname"]; }

        /// <summary>The online parameters, as {"param":{...}}.</summary>
        public static void getPacksListT(string callback)
        {
            Send(callback, new JsonObject { ["param"] = Data["param"].DeepClone() }.ToJsonString());
        }

        /// <summary>A known key answers its items once ({"status":1,"data":[...]}); otherwise status 0.</summary>
        public static void getCDKeyT(string cdkey, string callback)
        {
            JsonNode items = Data["cdkeys"][cdkey ?? ""];
            if (items == null || !usedKeys.Add(cdkey))
            {
                Send(callback, "{\"status\":0}");
                return;
            }
            Send(callback, new JsonObject { ["status"] = 1, ["data"] = items.DeepClone() }.ToJsonString());
        }

        public static int getNeverReadMailNum() { return (int)Data["mails"]; }
        public static void getMailPage() { }
        public static bool getActivityPage() { return false; }
        public static void getAdPage() { }
        public static void showKefu() { }
        public static void showInitAdByPositionT(int uiPos) { }
        public static void activityIconPath(string path) { }
        public static void getAddRankT(string type, string callback) { }
        public static void uploadRankDataT(string data) { }
        public static void setGameScore(int v) { }
        public static void setGameTime(int v) { }
        public static void setGameDistance(int v) { }
        public static void setGameDeadRoadName(int v) { }
        public static void setGameOtherScore(int v) { }
        public static void setGameBaseScore(int v) { }
        public static void setPlayerScore(int v) { }
        public static void setPlayerDayCharge(int v) { }
        public static void setPlayerTotalPrice(int v) { }
        public static void setPlayerLevel(int v) { }
        public static void setPlayerDropCount(string v) { }
    }
}
