// Stand-in of the ad SDK com.letang.baidusdk.api.BaiDuSDKAPI: init and gamePause do nothing.
using com.unity3d.player;

namespace com.letang.baidusdk.api
{
    public static class BaiDuSDKAPI
    {
        public static void init(Activity activity, bool debug) { }
        public static void gamePause() { }
    }
}
