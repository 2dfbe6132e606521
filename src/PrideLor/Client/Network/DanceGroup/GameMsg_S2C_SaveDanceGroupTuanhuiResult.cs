/*
 * Decodes a server reply bound to MSG_S2C_ChangeDanceGroupBadgeOrEffectResultNew whose whole body
 * is one ushort error code.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The reply to GameMsg_C2S_SaveDanceGroupTuanhui.
    /// </summary>
    public class GameMsg_S2C_SaveDanceGroupTuanhuiResult : GameMsgBase
    {
        public ushort m_nErrorCode;

        public GameMsg_S2C_SaveDanceGroupTuanhuiResult()
            : base(GameMsgType.MSG_S2C_ChangeDanceGroupBadgeOrEffectResultNew)
        {
        }

        /// <summary>
        /// Reads one ushort and always returns true, whatever the code is.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorCode = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SaveDanceGroupTuanhuiResult();
        }
    }
}
