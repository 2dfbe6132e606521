using System.Collections.Generic;

namespace PrideLor.Client.Network.MsgBox
{
    /// <summary>
    /// Asks the info center for the notices of these ids, whose text the client has not cached.
    /// </summary>
    public class GameMsg_C2S_InfoCenterGetIDRes : GameMsgBase
    {
        public List<uint> m_listIDs = new List<uint>();

        public GameMsg_C2S_InfoCenterGetIDRes()
            : base(GameMsgType.MSG_C2S_InfoCenterGetIDRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listIDs.Count);
            for (int i = 0; i < m_listIDs.Count; i++)
            {
                DataOut.PutUInt(m_listIDs[i]);
            }
            return true;
        }
    }
}
