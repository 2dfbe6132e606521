using PrideLor.Client.Network.Activity;

namespace PrideLor.Client.Logic.Activity
{
    /// <summary>
    /// 活动回馈: whether the recompense can be taken. The server's sync (it has no body) opens it;
    /// taking it, or failing to, closes it.
    /// </summary>
    public class RecompenstateData
    {
        public static bool m_IsOpen = false;

        public static void SerializeRecompenstateData(GameMsg_S2C_SyncRecompenstateData msg)
        {
            m_IsOpen = true;
        }
    }
}
