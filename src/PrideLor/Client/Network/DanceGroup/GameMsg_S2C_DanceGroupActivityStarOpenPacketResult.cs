/*
 * Decodes a reply of two ushorts, an error code and then a star level, both read whatever the code
 * says.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The reply to GameMsg_C2S_DanceGroupActivityStarOpenPacket: its star level comes back.
    /// </summary>
    public class GameMsg_S2C_DanceGroupActivityStarOpenPacketResult : GameMsgBase
    {
        public ushort m_nErrorCode;
        /// <summary>
        /// Read even when the error code is nonzero, so a failed reply still has a level.
        /// </summary>
        public ushort m_nStarLevel;

        public GameMsg_S2C_DanceGroupActivityStarOpenPacketResult()
            : base(GameMsgType.MSG_S2C_DanceGroupActivityStarOpenPacketResult)
        {
        }

        /// <summary>
        /// Always returns true and leaves the error check to callers.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorCode = DataIn.GetUShort();
            m_nStarLevel = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroupActivityStarOpenPacketResult();
        }
    }
}
