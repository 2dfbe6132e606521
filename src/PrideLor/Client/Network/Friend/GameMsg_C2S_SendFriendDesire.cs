using System.Collections.Generic;
using PrideLor.Client.Network.Mall;

namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// Gives a friend an item of the friend's wish list, with a message; laid out like the mall's
    /// gift (the role given to, a ushort count of goods, then the message).
    /// </summary>
    public class GameMsg_C2S_SendFriendDesire : GameMsgBase
    {
        public uint m_nFriendRoleID;
        public string m_strInfo = string.Empty;
        public List<PeddleGood> m_ListGood = new List<PeddleGood>();

        public GameMsg_C2S_SendFriendDesire()
            : base(GameMsgType.MSG_C2S_SendFriendDesire)
        {
        }

        public void AddGood(PeddleGood aGood)
        {
            m_ListGood.Add(aGood);
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nFriendRoleID);
            DataOut.PutUShort((ushort)m_ListGood.Count);
            for (int i = 0; i < m_ListGood.Count; i++)
            {
                m_ListGood[i].doEncode(DataOut);
            }
            DataOut.PutString(m_strInfo);
            return true;
        }
    }
}
