/*
 * Decodes the result of accepting a duet invitation: a StarShowInviteAcceptedRes byte followed by
 * the unsigned friend id it refers to.
 */
using PrideLor.Client.Common;
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// 接受邀请合唱的返回 MSG_S2C_StarShow_InviteAcceptedRes
    /// 发送方：发送给被邀请方
    /// </summary>
    public class GameMsg_S2C_StarShow_InviteAcceptedRes : GameMsgBase
    {
        public StarShowInviteAcceptedRes m_nAcceptedRes;
        public uint m_nFriendID;

        public GameMsg_S2C_StarShow_InviteAcceptedRes()
            : base(GameMsgType.MSG_S2C_StarShow_InviteAcceptedRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nAcceptedRes = (StarShowInviteAcceptedRes)DataIn.GetByte();
            m_nFriendID = DataIn.GetUInt();
            return true;
        }

        /// <summary>
        /// Returns a new instance; m_nAcceptedRes holds the enum's zero value until doDecode
        /// assigns it.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_InviteAcceptedRes();
        }
    }
}
