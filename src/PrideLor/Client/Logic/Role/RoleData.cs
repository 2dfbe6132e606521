using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;

namespace PrideLor.Client.Logic.Role
{
    /// <summary>
    /// The main player's items as the server sends them on entering: the chunks of the item
    /// message gathered until the last one, then kept as one buffer for the main player to read.
    /// </summary>
    public class RoleData
    {
        public static bool m_HasRecPlayerItemData = false;
        public static NetReadBuffer m_ItemNetBuffer = null;
        private static List<byte> s_ItemBytes = new List<byte>();

        public static void AddItemData(GameMsg_S2C_SerializeItemInfo msg)
        {
            s_ItemBytes.AddRange(msg.m_BuffData);
            if (msg.m_IsEnd)
            {
                m_ItemNetBuffer = new NetReadBuffer(s_ItemBytes.ToArray());
                s_ItemBytes.Clear();
                m_HasRecPlayerItemData = true;
            }
        }

        public static void ClearCache()
        {
            m_HasRecPlayerItemData = false;
            m_ItemNetBuffer = null;
            s_ItemBytes.Clear();
        }
    }
}
