namespace PrideLor.Client.Logic.Activity
{
    /// <summary>
    /// Whether the extra experience activity is on; off until the server says so, and again after
    /// logout.
    /// </summary>
    public class ExtraExpData
    {
        public static bool m_ExtraExpOpen = false;

        public static void ClearExtraExpCache()
        {
            m_ExtraExpOpen = false;
        }
    }
}
