/*
 * Decodes the server's room-created reply as one room type byte followed by a full RoomWholeInfo.
 * CreateMsg returns an empty instance for the decoder to fill.
 */
using PrideLor.Client.Network.Lantern;

namespace PrideLor.Client.Network.Room
{
    public class GameMsg_S2C_NewCreateRoomSuc : GameMsgBase
    {
        public GameMsg_S2C_NewCreateRoomSuc()
            : base(GameMsgType.MSG_S2C_NewCreateRoomSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RoomType = DataIn.GetByte();

            // Each decode makes a new RoomWholeInfo, so a reference taken from an earlier decode
            // keeps its old contents.
            m_RoomInfo = new RoomWholeInfo();
            m_RoomInfo.doDecode(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NewCreateRoomSuc();
        }

        public byte m_RoomType;
        public RoomWholeInfo m_RoomInfo;
    }
}
