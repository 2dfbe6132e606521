/*
 * Request to follow a friend into a room. doEncode writes the followed role id, then the room
 * password string, then the byte for the friend UI the follow started from.
 */
using PrideLor.Client.Common;
namespace PrideLor.Client.Network.Friend
{
   public class GameMsg_C2S_FriendFollowEnterRoom: GameMsgBase
    {
       public uint m_nFollowRoleId;
       public string m_strRoomPwd;
       public byte m_nFriendUIFrom;
       public GameMsg_C2S_FriendFollowEnterRoom() :
            base(GameMsgType.MSG_C2S_FriendFollowEnterRoom)
        {
           
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nFollowRoleId);
            DataOut.PutString(m_strRoomPwd);
            DataOut.PutByte(m_nFriendUIFrom);
            return true;
        }
    }
}
