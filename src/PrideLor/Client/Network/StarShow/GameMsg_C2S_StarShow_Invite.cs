/*
 * Builds a request inviting a friend to sing together. doEncode writes only that friend's unsigned
 * id, which the caller sets beforehand.
 */
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// 邀请合唱 MSG_C2S_StarShow_Invite
    /// </summary>
    public class GameMsg_C2S_StarShow_Invite : GameMsgBase
    {
        public uint m_FriendId;

        public GameMsg_C2S_StarShow_Invite()
            : base(GameMsgType.MSG_C2S_StarShow_Invite)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_FriendId);
            return true;
        }
    }
}
