/*
 * Client-to-server answer to an invitation. doEncode writes the accept flag and the player id into
 * the write buffer, or returns false without writing when no buffer is given.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.StarMentor
{
    public class GameMsg_C2S_SMAcceptOrRefuseInvite : GameMsgBase
    {
        public bool m_bAccept;

        public uint m_PlayerId;

        public GameMsg_C2S_SMAcceptOrRefuseInvite()
            : base(GameMsgType.MSG_C2S_AcceptOrRefuse)
            {
                
            }

            public override bool doEncode(NetWriteBuffer DataOut)
            {
                if (DataOut != null)
                {
                    // The write order is the wire layout: the bool comes first and the uint id
                    // second, so reordering these calls changes the message bytes.
                    DataOut.PutBool(m_bAccept);
                    DataOut.PutUInt(m_PlayerId);
                    return true;
                }
                return false;
            }
    }
}
