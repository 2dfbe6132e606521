using System.Reflection;

namespace PrideLor.Client.Tests.Support
{
    public static class Reflect
    {
        /// <summary>Sets an object's private field, as the prefab's serialized value would.</summary>
        public static void Set(object o, string field, object value)
        {
            o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, value);
        }
    }
}
