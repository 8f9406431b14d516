using UnityEngine;

namespace ZalreLia.Utilities
{
    public static class AndroidNativeManager
    {
        public static void CallStatic(string className, string methodName, params object[] args)
        {
            new AndroidJavaClass(className).CallStatic(methodName, args);
        }

        public static AndroidJavaObject GetContextForAndroid()
        {
            return new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        }
    }
}
