/*
 * Sent to turn down a duet invitation. The payload is m_FriendId alone, written as one unsigned
 * integer.
 */
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// 拒绝邀请合唱 MSG_C2S_StarShow_InviteRefused
    /// 发送方：被邀请方
    /// </summary>
    public class GameMsg_C2S_StarShow_InviteRefused : GameMsgBase
    {
        public uint m_FriendId;

        public GameMsg_C2S_StarShow_InviteRefused()
            : base(GameMsgType.MSG_C2S_StarShow_InviteRefused)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_FriendId);
            return true;
        }
    }
}
