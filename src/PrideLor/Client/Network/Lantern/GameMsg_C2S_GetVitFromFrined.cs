using System.Collections.Generic;

namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Takes the vitality these friends gave.
    /// </summary>
    public class GameMsg_C2S_GetVitFromFrined : GameMsgBase
    {
        public List<uint> m_AcceptIdList = new List<uint>();

        public GameMsg_C2S_GetVitFromFrined()
            : base(GameMsgType.MSG_C2S_GetVitFromFrined)
        {
        }

        /// <summary>
        /// A ushort count, then each role id.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_AcceptIdList.Count);
            for (int i = 0; i < m_AcceptIdList.Count; i++)
            {
                DataOut.PutUInt(m_AcceptIdList[i]);
            }
            return true;
        }
    }
}
