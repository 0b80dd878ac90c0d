// Stand-in of the game-center SDK com.aldenia.gamecenter.sdk.offline.api.SdkAPI (account, online
// parameters, CD keys, mail, ranks, and the arena server behind them). It answers from a small
// state of its own, with data from sdkdata.json beside it (the arena's players, the CD keys it
// knows), and sends each named callback to the game object that holds the game's AldeniaManager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
        /// <summary>The arena as the server keeps it: each player by uid, the player's own among them once it has played.</summary>
        static Dictionary<string, JsonObject> arena;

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
        public static void Reset() { usedKeys.Clear(); data = null; arena = null; receiver = DefaultReceiver; }

        static Dictionary<string, JsonObject> Arena
        {
            get
            {
                if (arena == null)
                {
                    arena = Data["arena"].AsArray().Select(p => p.DeepClone().AsObject()).ToDictionary(p => (string)p["uid"]);
                    arena[getUid()] = new JsonObject { ["uid"] = getUid(), ["nickname"] = getNickNameT(), ["icon"] = 0, ["vip"] = false, ["power"] = 0, ["score"] = 0, ["roleId"] = "-1_-1_-1", ["archive"] = null };
                }
                return arena;
            }
        }

        /// <summary>The players with a score, best first; equal scores keep the file's order.</summary>
        static List<JsonObject> Ranked()
        {
            return Arena.Values.Where(p => (int)p["score"] > 0).OrderByDescending(p => (int)p["score"]).ToList();
        }

        static JsonObject Entry(JsonObject p)
        {
            JsonObject e = new JsonObject();
            foreach (string key in new[] { "uid", "roleId", "nickname", "icon", "vip", "power", "score" }) e[key] = p[key].DeepClone();
            return e;
        }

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

        /// <summary>The five players nearest the power asked, the caller left out, and the caller's own rank and score.</summary>
        public static void getPvpUserListT(string count, string power, string callback)
        {
            int target = int.Parse(power);
            JsonArray list = new JsonArray(Arena.Values.Where(p => (string)p["uid"] != getUid() && p["archive"] != null)
                .OrderBy(p => Math.Abs((int)p["power"] - target)).Take(5).Select(p => (JsonNode)Entry(p)).ToArray());
            JsonObject me = Arena[getUid()];
            int rank = Ranked().IndexOf(me) + 1;
            JsonObject myrank = new JsonObject { ["rank"] = rank > 0 ? (JsonNode)rank : false, ["score"] = (int)me["score"] > 0 ? (JsonNode)(int)me["score"] : false };
            Send(callback, new JsonObject { ["status"] = 1, ["data"] = list, ["myrank"] = myrank }.ToJsonString());
        }

        /// <summary>A player's team and equipment, as the player last uploaded them.</summary>
        public static void getPvpUserDataT(string uid, string callback)
        {
            JsonObject p;
            if (!Arena.TryGetValue(uid, out p) || p["archive"] == null)
            {
                Send(callback, "{\"status\":0}");
                return;
            }
            Send(callback, new JsonObject { ["status"] = 1, ["data"] = p["archive"].DeepClone() }.ToJsonString());
        }

        /// <summary>The rank list from rank offset, limit players.</summary>
        public static void getPvpRankT(string offset, string limit, string callback)
        {
            List<JsonObject> ranked = Ranked();
            JsonArray list = new JsonArray();
            for (int i = Math.Max(1, int.Parse(offset)) - 1; i < ranked.Count && list.Count < int.Parse(limit); i++)
            {
                JsonObject e = Entry(ranked[i]);
                e["rank"] = i + 1;
                list.Add(e);
            }
            Send(callback, new JsonObject { ["status"] = 1, ["data"] = list }.ToJsonString());
        }

        /// <summary>A won challenge: result is the score it adds; power is the team's.</summary>
        public static void addPvpScoreT(string count, string power, string result, string callback)
        {
            JsonObject me = Arena[getUid()];
            me["score"] = (int)me["score"] + int.Parse(result);
            me["power"] = int.Parse(power);
            Send(callback, "");
        }

        /// <summary>Keeps the team and equipment the player uploads, in the form getPvpUserDataT answers.</summary>
        public static void gameArchiveT(string gameData, string callback)
        {
            JsonObject me = Arena[getUid()];
            JsonObject archive = JsonNode.Parse(gameData).AsObject();
            me["archive"] = archive;
            me["roleId"] = string.Join("_", ((string)archive["roleList"]).Split(',').Select(r => r.Split('_')[0]).Concat(new[] { "-1", "-1", "-1" }).Take(3));
            Send(callback, "1");
        }

        /// <summary>A nickname is taken unless it is empty or banned.</summary>
        public static void updateNickNameT(string nickName, string callback)
        {
            bool banned = string.IsNullOrWhiteSpace(nickName) || Data["bannedNicknames"].AsArray().Any(n => (string)n == nickName);
            if (!banned) Arena[getUid()]["nickname"] = nickName;
            Send(callback, banned ? "{\"status\":0}" : new JsonObject { ["status"] = 1, ["nickname"] = nickName }.ToJsonString());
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
