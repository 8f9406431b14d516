using UnityEngine;

namespace ZalreLia.Utilities
{
    public static class ZalreLiaLogs
    {
        public static void Log(string message)
        {
            Debug.Log(message);
        }
    }
}
