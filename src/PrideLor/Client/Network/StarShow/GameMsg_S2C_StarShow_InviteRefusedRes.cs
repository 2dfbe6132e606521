/*
 * Decodes the notice that a duet invitation was refused. The payload holds only the unsigned id of
 * the friend concerned, stored in m_nFriendID.
 */
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// 拒绝邀请合唱返回 MSG_S2C_StarShow_InviteRefusedRes
    /// 发送方：发送给邀请方
    /// </summary>
    public class GameMsg_S2C_StarShow_InviteRefusedRes : GameMsgBase
    {
        public uint m_nFriendID;

        public GameMsg_S2C_StarShow_InviteRefusedRes()
            : base(GameMsgType.MSG_S2C_StarShow_InviteRefusedRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nFriendID = DataIn.GetUInt();
            return true;
        }

        /// <summary>
        /// Returns an empty instance; m_nFriendID is 0 until doDecode reads it.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_InviteRefusedRes();
        }
    }
}
