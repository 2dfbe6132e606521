/*
 * Decodes a server notice whose whole body is one uint player id.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// A player who left the ceremony room.
    /// </summary>
    public class GameMsg_S2C_OtherPlayerQuitCeremony : GameMsgBase
    {
        /// <summary>
        /// The id of the player who left. Nothing else in this message identifies them.
        /// </summary>
        public uint m_nPlayerID;

        public GameMsg_S2C_OtherPlayerQuitCeremony()
            : base(GameMsgType.MSG_S2C_OtherPlayerQuitCeremony)
        {
        }

        /// <summary>
        /// Reads one uint and always returns true.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nPlayerID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_OtherPlayerQuitCeremony();
        }
    }
}
