/*
 * Client-to-server message with a single uint id field, tagged MSG_C2S_SelectMentor. doEncode
 * writes only that id, or returns false for a null buffer.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.StarMentor
{
    public class GameMsg_C2S_SMSelectMentor : GameMsgBase
    {
        public uint m_nFriendID;

        public GameMsg_C2S_SMSelectMentor()
            : base(GameMsgType.MSG_C2S_SelectMentor)
            {
                
            }

            public override bool doEncode(NetWriteBuffer DataOut)
            {
                if (DataOut != null)
                {
                    // The field is named m_nFriendID here as well, but it is written under the
                    // SelectMentor message type.
                    DataOut.PutUInt(m_nFriendID);
                    return true;
                }
                return false;
            }
    }
}
