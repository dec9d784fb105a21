// Stand-in for Unity's Java class com.unity3d.player.UnityPlayer (its activity, and UnitySendMessage back into the game).
using UnityEngine;

namespace com.unity3d.player
{
    public static class UnityPlayer
    {
        private static readonly AndroidJavaObject activity = new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");

        public static AndroidJavaObject currentActivity
        {
            get { return activity; }
        }

        // As on a device: the message reaches the GameObject of that name at the start of the next frame.
        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            Engine.Post(() =>
            {
                GameObject target = GameObject.Find(objectName);
                if (target != null)
                    target.SendMessage(methodName, message);
                else
                    Debug.Log("UnitySendMessage: object " + objectName + " not found!");
            });
        }
    }

    // Stand-in for the game's Java activity: the SDKs only receive it, nothing is called on it.
    public static class UnityPlayerActivity
    {
    }
}
