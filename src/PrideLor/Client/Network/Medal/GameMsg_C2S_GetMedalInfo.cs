using System.Collections.Generic;

namespace PrideLor.Client.Network.Medal
{
    /// <summary>
    /// Asks for the medals of the ids the client has no info on.
    /// </summary>
    public class GameMsg_C2S_GetMedalInfo : GameMsgBase
    {
        public List<int> m_ListIDs = new List<int>();

        public GameMsg_C2S_GetMedalInfo()
            : base(GameMsgType.MSG_C2S_GetMedalInfo)
        {
        }

        /// <summary>
        /// A ushort count, then each id.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_ListIDs.Count);
            for (int i = 0; i < m_ListIDs.Count; i++)
            {
                DataOut.PutInt(m_ListIDs[i]);
            }
            return true;
        }
    }
}
