using UnityEngine;

namespace ZalreLia.Utilities
{
    public enum Plateform
    {
        Other,
        Android,
        iOS,
    }

    public class DeviceInfoManager
    {
        public static readonly DeviceInfoManager _instance = new DeviceInfoManager();

        private DeviceInfoManager()
        {
        }

        public Plateform GetPlatform()
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    return Plateform.Android;
                case RuntimePlatform.IPhonePlayer:
                    return Plateform.iOS;
                default:
                    return Plateform.Other;
            }
        }
    }
}
