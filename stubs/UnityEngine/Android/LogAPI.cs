// Stand-in for the analytics SDK's Java class com.aldenia.gamecenter.sdk.offline.api.LogAPI (nothing leaves the machine: each sent log is recorded).
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace com.aldenia.gamecenter.sdk.offline.api
{
    public static class LogAPI
    {
        public class Log
        {
            public int type;
            // Field name (the setter's name without "set", e.g. "DeathScore") -> value sent.
            public Dictionary<string, object> fields = new Dictionary<string, object>();
        }

        // Stand-in-only: every log sent with sendLogT, in order. A run or test reads (and may clear) it.
        public static readonly List<Log> Sent = new List<Log>();

        private static Log current = new Log();

        public static void initLogT(int type)
        {
            current = new Log();
            current.type = type;
        }

        public static void sendLogT(int type, string extra)
        {
            current.type = type;
            Sent.Add(current);
            List<string> parts = new List<string>();
            foreach (KeyValuePair<string, object> f in current.fields)
                parts.Add(f.Key + "=" + f.Value);
            Debug.Log("LogAPI: sent log " + type + " " + string.Join(" ", parts));
            current = new Log();
        }

        private static void Set(object value, [CallerMemberName] string setter = "")
        {
            current.fields[setter.Substring(3)] = value;
        }

        public static void setDeathScore(object value) => Set(value);
        public static void setDeathDistance(object value) => Set(value);
        public static void setDeathRoadName(object value) => Set(value);
        public static void setDeathRevieveCount(object value) => Set(value);
        public static void setDeathItemCosts(object value) => Set(value);
        public static void setDeathDiamondNum(object value) => Set(value);
        public static void setDeathResult(object value) => Set(value);
        public static void setDeathItems(object value) => Set(value);
        public static void setDeathGameStar(object value) => Set(value);
        public static void setDeathCoinCollection(object value) => Set(value);
        public static void setDeathGameTime(object value) => Set(value);
        public static void setDeathPath(object value) => Set(value);
        public static void setDeathHeroId(object value) => Set(value);
        public static void setConsumeItemId(object value) => Set(value);
        public static void setConsumeDistance(object value) => Set(value);
        public static void setConsumeMaxLevel(object value) => Set(value);
        public static void setConsumeCardNum(object value) => Set(value);
        public static void setConsumeDiamondNum(object value) => Set(value);
        public static void setConsumeHeroId(object value) => Set(value);
        public static void setConsumePath(object value) => Set(value);
        public static void setChargeMoney(object value) => Set(value);
        public static void setChargeId(object value) => Set(value);
        public static void setChargeLevel(object value) => Set(value);
        public static void setChargeMaxLevel(object value) => Set(value);
        public static void setChargeHeroId(object value) => Set(value);
        public static void setChargePath(object value) => Set(value);
        public static void setPageType(object value) => Set(value);
        public static void setPageFrom(object value) => Set(value);
        public static void setPageTo(object value) => Set(value);
        public static void setPageRemark(object value) => Set(value);
    }
}
