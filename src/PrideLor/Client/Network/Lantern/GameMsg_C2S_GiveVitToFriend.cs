using System.Collections.Generic;

namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Gives vitality to these friends.
    /// </summary>
    public class GameMsg_C2S_GiveVitToFriend : GameMsgBase
    {
        public List<uint> m_SendIdList = new List<uint>();

        public GameMsg_C2S_GiveVitToFriend()
            : base(GameMsgType.MSG_C2S_GiveVitToFriend)
        {
        }

        /// <summary>
        /// A ushort count, then each role id.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_SendIdList.Count);
            for (int i = 0; i < m_SendIdList.Count; i++)
            {
                DataOut.PutUInt(m_SendIdList[i]);
            }
            return true;
        }
    }
}
