/*
 * Decodes a successful wedding-room entry by passing the buffer to WeddingRoomWholeInfo.DoDecode,
 * which reads the room fields and the guest list into m_RoomInfo.
 */
namespace PrideLor.Client.Network.Wedding
{
    public class GameMsg_S2C_EnterWeddingRoomSuc : GameMsgBase
    {
        public WeddingRoomWholeInfo m_RoomInfo = new WeddingRoomWholeInfo();

        public GameMsg_S2C_EnterWeddingRoomSuc()
            : base(GameMsgType.MSG_S2C_EnterWeddingRoomSuc)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RoomInfo.DoDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_EnterWeddingRoomSuc();
        }
    }
}
