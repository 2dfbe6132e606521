/*
 * Reads a batch of item slot updates as a ushort count followed by that many RefreshItemInfo
 * records, each decoding itself from the shared buffer in turn.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Item
{
    /// <summary>
    /// Several slots of the role's items changed at once: a ushort count, then each slot.
    /// </summary>
    public class GameMsg_S2C_BatchRefreshItem : GameMsgBase
    {
        public ushort m_nCount;
        public List<RefreshItemInfo> m_ListRefreshItemInfo = new List<RefreshItemInfo>();

        public GameMsg_S2C_BatchRefreshItem()
            : base(GameMsgType.MSG_S2C_BatchRefreshItem)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Unlike the other list replies, the count is kept in m_nCount, so after decoding a
            // count of 4 into a fresh instance it equals the list's length of 4.
            m_nCount = DataIn.GetUShort();
            for (int i = 0; i < m_nCount; i++)
            {
                RefreshItemInfo info = new RefreshItemInfo();
                info.doDecode(DataIn);
                m_ListRefreshItemInfo.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_BatchRefreshItem();
        }
    }
}
