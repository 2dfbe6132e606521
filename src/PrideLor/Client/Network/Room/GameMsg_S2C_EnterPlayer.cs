/*
 * Decodes a player entering the room. The whole body is handed to RoomPlayerInfo.doDecode, and a
 * new RoomPlayerInfo replaces any earlier one.
 */
namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// A player who entered the room, with the seat taken.
    /// </summary>
    public class GameMsg_S2C_EnterPlayer : GameMsgBase
    {
        public RoomPlayerInfo m_PlayerInfo;

        public GameMsg_S2C_EnterPlayer()
            : base(GameMsgType.MSG_S2C_EnterPlayer)
        {
        }

        /// <summary>
        /// Protected, so a subclass can reuse this decoding under another message type.
        /// </summary>
        protected GameMsg_S2C_EnterPlayer(GameMsgType type)
            : base(type)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_PlayerInfo = new RoomPlayerInfo();
            m_PlayerInfo.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_EnterPlayer();
        }
    }
}
