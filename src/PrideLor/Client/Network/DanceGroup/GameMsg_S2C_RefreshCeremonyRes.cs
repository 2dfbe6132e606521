/*
 * Decodes a byte error type. Only when it is 0 does the ceremony room follow, read by
 * CeremonyRoomInfo.DoDecode.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The error type; on success the ceremony room follows.
    /// </summary>
    public class GameMsg_S2C_RefreshCeremonyRes : GameMsgBase
    {
        public byte m_nErrorType;
        /// <summary>
        /// Keeps its constructed state when the error type is nonzero.
        /// </summary>
        public CeremonyRoomInfo m_CeremonyRoomInfo = new CeremonyRoomInfo();

        public GameMsg_S2C_RefreshCeremonyRes()
            : base(GameMsgType.MSG_S2C_RefreshCeremonyRes)
        {
        }

        /// <summary>
        /// Returns true on both branches, so callers must check m_nErrorType before using the room.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            if (m_nErrorType == 0)
            {
                m_CeremonyRoomInfo.DoDecode(DataIn);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefreshCeremonyRes();
        }
    }
}
