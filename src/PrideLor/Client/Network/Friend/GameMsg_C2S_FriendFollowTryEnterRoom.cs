
/*
 * Request to try entering a followed friend's room. doEncode writes the phone-OS byte, then the
 * followed role id, then the UI-origin byte, in the fixed order the message layout relies on.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Friend
{
    public class GameMsg_C2S_FriendFollowTryEnterRoom : GameMsgBase
    {
        public byte m_nPhoneOS;		//0:Android，1:IOS
        public uint m_nFollowRoleId;
        public byte m_nFriendUIFrom;

        public GameMsg_C2S_FriendFollowTryEnterRoom() :
            base(GameMsgType.MSG_C2S_FriendFollowTryEnterRoom)
        {

        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nPhoneOS);
            DataOut.PutUInt(m_nFollowRoleId);
            DataOut.PutByte(m_nFriendUIFrom);
            return true;
        }
    }
}
