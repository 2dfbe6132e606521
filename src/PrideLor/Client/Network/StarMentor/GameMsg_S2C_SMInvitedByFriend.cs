/*
 * Server-to-client notice naming the friend who sent an invitation. doDecode reads one uint id, or
 * returns false when no buffer is given.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.StarMentor
{
    public class GameMsg_S2C_SMInvitedByFriend : GameMsgBase
    {
        public uint m_nFriendID;

        public GameMsg_S2C_SMInvitedByFriend()
            : base(GameMsgType.MSG_S2C_InvitedByFriend)
            {
                
            }

            public override bool doDecode(NetReadBuffer DataIn)
            {
                if (DataIn != null)
                {
                    // The id is the whole payload; nothing else is read after it.
                    m_nFriendID = DataIn.GetUInt();
                    return true;
                }
                return false;
            }
    }
}
