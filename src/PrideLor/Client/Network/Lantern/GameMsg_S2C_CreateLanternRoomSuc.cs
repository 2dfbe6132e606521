/*
 * Decodes the server's reply to a room creation by handing the whole buffer to a single
 * LanternRoomCompleteInfo.
 */
namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// The lantern room made, whole.
    /// </summary>
    public class GameMsg_S2C_CreateLanternRoomSuc : GameMsgBase
    {
        /// <summary>
        /// Created along with the message, so doDecode can fill it in place and the field is never
        /// null.
        /// </summary>
        public LanternRoomCompleteInfo m_RoomInfo = new LanternRoomCompleteInfo();

        public GameMsg_S2C_CreateLanternRoomSuc()
            : base(GameMsgType.MSG_S2C_CreateLanternRoomSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Decoding the whole payload is left to LanternRoomCompleteInfo.
            m_RoomInfo.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CreateLanternRoomSuc();
        }
    }
}
