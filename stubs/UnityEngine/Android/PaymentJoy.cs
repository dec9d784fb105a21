// Stand-in for the billing SDK's Java class com.aldenia.PaymentSdkV2.PaymentJoy (no money is taken here: every charge answers unpaid).
using System.Collections.Generic;
using UnityEngine;
using com.unity3d.player;

namespace com.aldenia.PaymentSdkV2
{
    public static class PaymentJoy
    {
        // Stand-in-only: the answer to the next charge only ("1" paid; after it, unpaid "2" again). Only a test sets it.
        public static string NextAnswer;
        // Stand-in-only: what getPayInfo answers ("1": goods priced in diamonds). A test may set another and set it back.
        public static string PayInfo = "1";

        private static string handleName;
        private static readonly Dictionary<int, int> results = new Dictionary<int, int>();

        public static void onCreate(AndroidJavaObject activity)
        {
        }

        public static void setHandleName(string name)
        {
            handleName = name;
        }

        public static void doCharge(int index)
        {
            Charge(index);
        }

        public static void doCharge(int index, string channel)
        {
            Charge(index);
        }

        private static void Charge(int index)
        {
            string answer = NextAnswer ?? "2";
            NextAnswer = null;
            results[index] = int.Parse(answer);
            Debug.Log("PaymentJoy: charge " + index + " answered " + answer);
            UnityPlayer.UnitySendMessage(handleName, "handleResult", answer);
        }

        public static int getResult(int index)
        {
            int result;
            return results.TryGetValue(index, out result) ? result : -1;
        }

        public static string getPayInfo()
        {
            return PayInfo;
        }

        public static bool isMusicon()
        {
            return true;
        }

        public static bool haveMoreGame()
        {
            return false;
        }

        public static string getaboutstr()
        {
            return "关于本游戏";
        }

        public static string gethelpstr()
        {
            return "游戏帮助";
        }

        public static bool IsHaveInternet(AndroidJavaObject activity)
        {
            return true;
        }

        public static void initOperator(AndroidJavaObject activity)
        {
        }

        public static void setMobileNet(AndroidJavaObject activity, bool on)
        {
        }

        public static void exitGame(AndroidJavaObject activity)
        {
        }

        public static void startMoreGame(AndroidJavaObject activity)
        {
        }

        public static void pause(AndroidJavaObject activity)
        {
        }
    }
}
