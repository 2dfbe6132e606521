// Stand-in for the Unity engine: the Android Java bridge (AndroidJNI, AndroidJavaObject,
// AndroidJavaClass). There is no Java VM here: handles are zero, a Java object field is a
// Java object whose calls do nothing and answer the default value.
using System;

namespace UnityEngine
{
    public struct jvalue
    {
        public bool z;
        public int i;
        public IntPtr l;
    }

    public static class AndroidJNI
    {
        public static IntPtr FindClass(string name)
        {
            return IntPtr.Zero;
        }

        public static IntPtr NewGlobalRef(IntPtr obj)
        {
            return IntPtr.Zero;
        }

        public static void DeleteGlobalRef(IntPtr obj)
        {
        }

        public static void DeleteLocalRef(IntPtr obj)
        {
        }

        public static IntPtr GetStaticMethodID(IntPtr clazz, string name, string sig)
        {
            return IntPtr.Zero;
        }

        public static IntPtr NewStringUTF(string bytes)
        {
            return IntPtr.Zero;
        }

        public static void CallStaticVoidMethod(IntPtr clazz, IntPtr methodID, jvalue[] args)
        {
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args)
        {
        }

        public void Call(string methodName, params object[] args)
        {
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return default(ReturnType);
        }

        /// <summary>
        /// A Java object field (such as the player's current activity) is an object like this
        /// one; any other field answers the default value.
        /// </summary>
        public FieldType GetStatic<FieldType>(string fieldName)
        {
            if (typeof(FieldType) == typeof(AndroidJavaObject))
            {
                return (FieldType)(object)new AndroidJavaObject(fieldName);
            }
            return default(FieldType);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
