// Stand-in for the Unity engine (UnityEngine and Unity's Android player), which does not run here.
// It holds only what the plug-in calls: components on named GameObjects, the platform, the log,
// and the Android bridge, whose AndroidJavaClass reaches the class of the same full name in stubs/.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        Android,
        IPhonePlayer,
        LinuxPlayer,
    }

    public static class Application
    {
        public static bool isEditor { get; set; }

        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class MonoBehaviour
    {
        public static T FindObjectOfType<T>() where T : MonoBehaviour
        {
            return GameObject.all.SelectMany(gameObject => gameObject.components).OfType<T>().FirstOrDefault();
        }

        // There are no scenes here to unload.
        public static void DontDestroyOnLoad(MonoBehaviour target)
        {
        }
    }

    public class GameObject
    {
        internal static readonly List<GameObject> all = new List<GameObject>();

        internal readonly string name;
        internal readonly List<MonoBehaviour> components = new List<MonoBehaviour>();

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
        }

        // As Unity does, the component is made without calling a constructor.
        public T AddComponent<T>() where T : MonoBehaviour
        {
            var component = (T)FormatterServices.GetUninitializedObject(typeof(T));
            components.Add(component);
            return component;
        }
    }

    public class AndroidJavaObject
    {
    }

    public class AndroidJavaClass
    {
        readonly Type type;

        public AndroidJavaClass(string className)
        {
            type = typeof(AndroidJavaClass).Assembly.GetType(className, true);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            type.GetMethod(methodName).Invoke(null, args);
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)type.GetField(fieldName).GetValue(null);
        }
    }
}

namespace com.unity3d.player
{
    using UnityEngine;

    public static class UnityPlayer
    {
        public static AndroidJavaObject currentActivity = new AndroidJavaObject();

        // The GameObject found by name, its public method of that name called with the one string.
        public static void UnitySendMessage(string gameObjectName, string methodName, string message)
        {
            var gameObject = GameObject.all.Find(found => found.name == gameObjectName);
            if (gameObject == null)
            {
                Debug.Log("UnitySendMessage: GameObject " + gameObjectName + " not found");
                return;
            }

            foreach (var component in gameObject.components)
            {
                var method = component.GetType().GetMethod(methodName, new[] { typeof(string) });
                if (method != null)
                {
                    method.Invoke(component, new object[] { message });
                }
            }
        }
    }
}
