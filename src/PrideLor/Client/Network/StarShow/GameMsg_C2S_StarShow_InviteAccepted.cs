/*
 * Sent to accept a duet invitation. doEncode writes m_FriendId, an unsigned friend id, as the only
 * field of the payload.
 */
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// 接受邀请合唱 MSG_C2S_StarShow_InviteAccepted
    /// 发送方：被邀请方
    /// </summary>
    public class GameMsg_C2S_StarShow_InviteAccepted : GameMsgBase
    {
        public uint m_FriendId;

        public GameMsg_C2S_StarShow_InviteAccepted()
            : base(GameMsgType.MSG_C2S_StarShow_InviteAccepted)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_FriendId);
            return true;
        }
    }
}
