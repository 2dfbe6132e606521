/*
 * Decodes a successful team join. The whole payload this class reads is one byte, stored in
 * m_TeamType, and CreateMsg gives each incoming message its own new instance.
 */
namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The team the player joined (a RoomTeamColor byte).
    /// </summary>
    public class GameMsg_S2C_JoinRoomTeamSuc : GameMsgBase
    {
        public byte m_TeamType;

        public GameMsg_S2C_JoinRoomTeamSuc()
            : base(GameMsgType.MSG_S2C_JoinRoomTeamSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Reading the single byte is all this decode does. It always returns true, even if
            // more bytes follow.
            m_TeamType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_JoinRoomTeamSuc();
        }
    }
}
