/*
 * Decodes a seat being opened or closed. doDecode reads room type, seat position and seat state as
 * single bytes, the same layout the C2S pos-state requests write.
 */
namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// A seat opened or closed.
    /// </summary>
    public class GameMsg_S2C_ChangeRoomPosStateSuc : GameMsgBase
    {
        public byte m_nRoleRoomType;
        public byte m_nRoleRoomPos;
        public byte m_nRoomPosState;

        public GameMsg_S2C_ChangeRoomPosStateSuc()
            : base(GameMsgType.MSG_S2C_ChangeRoomPosStateSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Read in exactly the order the request writes them; swapping any two would assign the
            // wrong values.
            m_nRoleRoomType = DataIn.GetByte();
            m_nRoleRoomPos = DataIn.GetByte();
            m_nRoomPosState = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeRoomPosStateSuc();
        }
    }
}
