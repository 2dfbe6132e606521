/*
 * Decodes a byte error type, then a byte quit type, a byte destination and a uint role id into
 * m_QuitInfo. Every field is read regardless of the error value.
 */
using PrideLor.Client.Common;
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The error type, then how and where the player leaves the ceremony room.
    /// </summary>
    public class GameMsg_S2C_QuitCeremonyRes : GameMsgBase
    {
        public byte m_nErrorType;
        /// <summary>
        /// Only the three fields set below are filled. Any other member of RoomQuitInfo keeps its
        /// constructed value.
        /// </summary>
        public RoomQuitInfo m_QuitInfo = new RoomQuitInfo();

        public GameMsg_S2C_QuitCeremonyRes()
            : base(GameMsgType.MSG_S2C_QuitCeremonyRes)
        {
        }

        /// <summary>
        /// The order is fixed by the wire, and the method returns true on every path.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            m_QuitInfo.m_nQuitType = DataIn.GetByte();
            m_QuitInfo.m_nQuitTo = DataIn.GetByte();
            // Read on every reply, whatever the quit type is.
            m_QuitInfo.m_nRoleIDKicked = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuitCeremonyRes();
        }
    }
}
