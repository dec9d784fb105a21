// Stand-in for UnityEngine's AndroidJavaObject and AndroidJavaClass (no Java VM here: calls go to the stand-in registered for the Java class name).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        // Java class name -> the C# class that stands in for it (its public static members are the Java statics).
        private static readonly Dictionary<string, Type> standIns = new Dictionary<string, Type>
        {
            { "com.unity3d.player.UnityPlayer", typeof(com.unity3d.player.UnityPlayer) },
            { "com.unity3d.player.UnityPlayerActivity", typeof(com.unity3d.player.UnityPlayerActivity) },
            { "com.aldenia.PaymentSdkV2.PaymentJoy", typeof(com.aldenia.PaymentSdkV2.PaymentJoy) },
            { "com.aldenia.gamecenter.sdk.offline.api.SdkAPI", typeof(com.aldenia.gamecenter.sdk.offline.api.SdkAPI) },
            { "com.aldenia.gamecenter.sdk.offline.api.LogAPI", typeof(com.aldenia.gamecenter.sdk.offline.api.LogAPI) },
            { "com.letang.sdk360.api.SDK360API", typeof(com.letang.sdk360.api.SDK360API) },
        };

        private readonly Type standIn;
        private readonly string className;

        internal AndroidJavaObject(string className)
        {
            this.className = className;
            // An unknown class name throws a plain Exception with a Java-style message. The
            // missing field and method cases below do the same. Unity throws AndroidJavaException
            // in these cases.
            if (!standIns.TryGetValue(className, out standIn))
                throw new Exception("java.lang.ClassNotFoundException: " + className);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Invoke(methodName, args);
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return (ReturnType)Invoke(methodName, args);
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            PropertyInfo p = standIn.GetProperty(fieldName, BindingFlags.Public | BindingFlags.Static);
            if (p == null)
                throw new Exception("java.lang.NoSuchFieldError: " + className + "." + fieldName);
            return (FieldType)p.GetValue(null);
        }

        /// <summary>
        /// This is empty here, while Unity's Dispose releases the reference to the Java object.
        /// </summary>
        public void Dispose()
        {
        }

        private object Invoke(string methodName, object[] args)
        {
            foreach (MethodInfo m in standIn.GetMethods(BindingFlags.Public | BindingFlags.Static))
            {
                if (m.Name == methodName && Fits(m.GetParameters(), args))
                    return m.Invoke(null, args);
            }
            throw new Exception("java.lang.NoSuchMethodError: " + className + "." + methodName);
        }

        private static bool Fits(ParameterInfo[] ps, object[] args)
        {
            if (ps.Length != args.Length)
                return false;
            for (int i = 0; i < ps.Length; i++)
            {
                if (args[i] != null && !ps[i].ParameterType.IsInstanceOfType(args[i]))
                    return false;
            }
            return true;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
