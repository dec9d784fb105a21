// Stand-in for the game-centre SDK's Java class com.aldenia.gamecenter.sdk.offline.api.SdkAPI (no server here: remote config from remote-config.json, gift codes refused).
using System;
using System.IO;
using UnityEngine;
using com.unity3d.player;

namespace com.aldenia.gamecenter.sdk.offline.api
{
    public static class SdkAPI
    {
        // The SDK answers on the GameObject named after the game's AldeniaManager.
        private const string callbackObject = "AldeniaManager";

        public static void initAPIT(AndroidJavaObject activity, int appId, string key)
        {
        }

        public static void getPacksListT(string callback)
        {
            string json = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "remote-config.json"));
            UnityPlayer.UnitySendMessage(callbackObject, callback, json);
        }

        public static void getCDKeyT(string code, string callback)
        {
            UnityPlayer.UnitySendMessage(callbackObject, callback, "{\"status\":0,\"data\":[]}");
        }

        public static string getUid()
        {
            return "100001";
        }

        public static string getChannelId()
        {
            return "9999999";
        }

        public static string getNickNameT()
        {
            return "玩家";
        }

        public static void updateNickNameT(string nickName, string callback)
        {
            UnityPlayer.UnitySendMessage(callbackObject, callback, "{\"status\":1}");
        }

        public static void getAddRankT(string type, string callback)
        {
            UnityPlayer.UnitySendMessage(callbackObject, callback, "{\"status\":1}");
        }

        public static void uploadRankDataT(string nickName)
        {
        }

        public static void setGameScore(int value)
        {
        }

        public static void setGameTime(int value)
        {
        }

        public static void setGameDistance(int value)
        {
        }

        public static void setGameDeadRoadName(int value)
        {
        }

        public static void setGameOtherScore(int value)
        {
        }

        public static void setGameBaseScore(int value)
        {
        }

        public static void setPlayerDropCount(string value)
        {
        }

        public static void getAdPage()
        {
        }

        public static void showInitAdByPositionT(int uiPos)
        {
        }

        public static bool getActivityPage()
        {
            return false;
        }

        public static void activityIconPath(string path)
        {
        }

        public static void getMailPage()
        {
        }

        public static int getNeverReadMailNum()
        {
            return 0;
        }

        public static void showKefu()
        {
        }
    }
}
