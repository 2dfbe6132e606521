/*
 * Decodes the reply to a duet invitation: a result byte read as StarShowInviteRes, the unsigned
 * friend id, then an unsigned invite time, in that order.
 */
using PrideLor.Client.Common;
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// 邀请合唱返回 MSG_S2C_StarShow_InviteRes
    /// </summary>
    public class GameMsg_S2C_StarShow_InviteRes : GameMsgBase
    {
        public StarShowInviteRes m_InviteRes;
        public uint m_nFriendID;
        public uint m_nInviteTime;

        public GameMsg_S2C_StarShow_InviteRes()
            : base(GameMsgType.MSG_S2C_StarShow_InviteRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_InviteRes = (StarShowInviteRes)DataIn.GetByte();
            m_nFriendID = DataIn.GetUInt();
            // The time is kept as a raw unsigned value; no date conversion happens here, so
            // callers interpret it.
            m_nInviteTime = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_InviteRes();
        }
    }
}
