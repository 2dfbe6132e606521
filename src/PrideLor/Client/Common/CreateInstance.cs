/*
 * Gives one static way to get a T, choosing between its default value and Activator.CreateInstance
 * by whether that default is null.
 */
namespace PrideLor.Client.Common
{

    /// <summary>
    /// 跨平台泛型创建对象重新封装一下。
    /// </summary>
    public class CreateInstance<T> where T : new()
    {
        /// <summary>
        /// 值类型直接返回默认值，引用类型通过Activator创建。
        /// </summary>
        public static T Create()
        {
            T defaultValue = default(T);
            if (defaultValue != null)
            {
                return default(T);
            }

            return System.Activator.CreateInstance<T>();
        }
    }
}
