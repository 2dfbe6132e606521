/*
 * Decodes the server's reply to a dance-group unlock into three ushort fields. CreateMsg returns a
 * new empty instance, and doDecode fills it.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The reply to GameMsg_C2S_UnlockDanceGroupTuanhui: its type and id come back after the error code.
    /// </summary>
    public class GameMsg_S2C_UnlockDanceGroupTuanhuiResult : GameMsgBase
    {
        public ushort m_nErrorCode;
        public ushort m_nType;
        public ushort m_nUnlockId;

        public GameMsg_S2C_UnlockDanceGroupTuanhuiResult()
            : base(GameMsgType.MSG_S2C_UnlockDanceGroupTuanhuiResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The server writes error code, then type, then unlock id, and the reads must follow
            // that order; reordering them would shift every value into the wrong field.
            m_nErrorCode = DataIn.GetUShort();
            m_nType = DataIn.GetUShort();
            m_nUnlockId = DataIn.GetUShort();
            // Returns true whatever values were read, so checking m_nErrorCode is left to the code
            // that handles the message.
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UnlockDanceGroupTuanhuiResult();
        }
    }
}
