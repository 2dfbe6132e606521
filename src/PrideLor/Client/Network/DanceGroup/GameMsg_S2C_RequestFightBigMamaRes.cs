/*
 * Decodes a byte error type. Only when it is 0 do the room, a length-prefixed check key and a byte
 * block for the stage follow, in that order.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The error type; on success the room, the check key and the stage to load follow.
    /// </summary>
    public class GameMsg_S2C_RequestFightBigMamaRes : GameMsgBase
    {
        public byte m_nErrorType;
        public BigMamaRoomInfo m_RoomInfo = new BigMamaRoomInfo();
        public string m_strCheckKey = string.Empty;
        /// <summary>
        /// Stays null unless the error type was 0, so callers must check m_nErrorType before
        /// reading it.
        /// </summary>
        public byte[] m_szStage;

        public GameMsg_S2C_RequestFightBigMamaRes()
            : base(GameMsgType.MSG_S2C_RequestFightBigMamaRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            // On a nonzero code nothing more is read, and the room and key keep their defaults.
            if (m_nErrorType == 0)
            {
                m_RoomInfo.DoDecode(DataIn);
                m_strCheckKey = DataIn.GetPerfixString();
                // Read last, after the room and the check key, through GetFixLenBytes.
                m_szStage = DataIn.GetFixLenBytes();
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestFightBigMamaRes();
        }
    }
}
