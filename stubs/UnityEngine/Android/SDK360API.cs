// Stand-in for the 360 sign-in SDK's Java class com.letang.sdk360.api.SDK360API (no account service here: calls are recorded).
using System.Collections.Generic;
using UnityEngine;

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
        }
    }
}
