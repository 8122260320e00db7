// Stand-in for Unity's Java bridge (AndroidJavaObject, AndroidJavaClass) and for the Unity player's
// Java class com.unity3d.player.UnityPlayer: a Java class name is looked up among the C# stand-ins
// of this assembly that carry that full name, and a name without one throws as a missing Java class.
using System;
using System.Reflection;
using UnityEngine;

namespace UnityEngine
{
    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    public class AndroidJavaObject : IDisposable
    {
        internal Type javaClass;

        internal AndroidJavaObject() { }
        public void Dispose() { }

        public void CallStatic(string methodName, params object[] args) { Call(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return (T)Call(methodName, args); }

        public T GetStatic<T>(string fieldName)
        {
            return (T)javaClass.GetField(fieldName, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        }

        object Call(string methodName, object[] args)
        {
            MethodInfo m = javaClass.GetMethod(methodName, BindingFlags.Static | BindingFlags.NonPublic);
            if (m == null) throw new AndroidJavaException("java.lang.NoSuchMethodError: " + methodName);
            try { return m.Invoke(null, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            javaClass = typeof(AndroidJavaClass).Assembly.GetType(className);
            if (javaClass == null) throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
        }
    }
}

namespace com.unity3d.player
{
    static class UnityPlayer
    {
        static AndroidJavaObject currentActivity = new AndroidJavaObject();

        // Hands a report to a GameObject by name; it arrives on the next frame, never inside the call.
        internal static void UnitySendMessage(string gameObjectName, string methodName, string message)
        {
            Engine.Message(gameObjectName, methodName, message);
        }
    }
}
