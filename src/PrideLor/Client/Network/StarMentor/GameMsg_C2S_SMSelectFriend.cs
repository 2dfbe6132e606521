/*
 * Client-to-server message carrying one friend id. doEncode writes that uint as the whole body, or
 * returns false when the buffer is null.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.StarMentor
{
    public class GameMsg_C2S_SMSelectFriend : GameMsgBase
    {
        public uint m_nFriendID;

        public GameMsg_C2S_SMSelectFriend()
            : base(GameMsgType.MSG_C2S_SelectFriend)
            {
                
            }

            public override bool doEncode(NetWriteBuffer DataOut)
            {
                if (DataOut != null)
                {
                    // The id is written exactly as set on m_nFriendID; an unset field sends 0.
                    DataOut.PutUInt(m_nFriendID);
                    return true;
                }
                return false;
            }
    }
}
