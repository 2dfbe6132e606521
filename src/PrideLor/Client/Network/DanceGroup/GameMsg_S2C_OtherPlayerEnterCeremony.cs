/*
 * Decodes a server notice whose whole body is one CeremonyPlayerShowInfo, read by that type's
 * DoDecode method.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// A player who came into the ceremony room.
    /// </summary>
    public class GameMsg_S2C_OtherPlayerEnterCeremony : GameMsgBase
    {
        /// <summary>
        /// Created up front so that DoDecode fills this object in place.
        /// </summary>
        public CeremonyPlayerShowInfo m_PlayerInfo = new CeremonyPlayerShowInfo();

        public GameMsg_S2C_OtherPlayerEnterCeremony()
            : base(GameMsgType.MSG_S2C_OtherPlayerEnterCeremony)
        {
        }

        /// <summary>
        /// Calls the capitalised DoDecode of the player type and always returns true.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_PlayerInfo.DoDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_OtherPlayerEnterCeremony();
        }
    }
}
