// Stand-in for the 360 sign-in SDK's Java class com.letang.sdk360.api.SDK360API (no account service here: calls are recorded, a sign-in answers signed in).
using System.Collections.Generic;
using UnityEngine;
using com.unity3d.player;

namespace com.letang.sdk360.api
{
    public static class SDK360API
    {
        // Stand-in-only: the names of the calls made, in order (e.g. "init", "isLandScapeLogin").
        public static readonly List<string> Calls = new List<string>();

        public static void init(AndroidJavaObject activity)
        {
            Calls.Add("init");
            Debug.Log("SDK360API: init");
        }

        public static void isLandScapeLogin(bool landscape)
        {
            Calls.Add("isLandScapeLogin");
            Debug.Log("SDK360API: isLandScapeLogin " + landscape);
            // The SDK's sign-in screen reports a sign-in to the game's AldeniaManager.
            UnityPlayer.UnitySendMessage("AldeniaManager", "LoginQHSuccess", "");
        }
    }
}
