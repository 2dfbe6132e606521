/// <summary>
/// Creates one T with new T() on the first Instance read and hands back that same object
/// afterwards.
/// </summary>
public class InstanceBase<T> where T : class, new()
{
    private static T m_this = null;

    public static T Instance
    {
        get
        {
            if (null == m_this)
            {
                m_this = new T();
            }

            return m_this;
        }
    }
}
