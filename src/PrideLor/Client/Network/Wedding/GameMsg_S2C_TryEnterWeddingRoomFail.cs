
/*
 * Decodes the answer to a try-enter request: the room ID comes first, then the error byte and the
 * error text. The codes beside m_ErrorType include a success value as well as failures.
 */
namespace  PrideLor.Client.Network.Wedding
{
    public class GameMsg_S2C_TryEnterWeddingRoomFail : GameMsgBase
    {
        public uint m_RoomId;
        public byte m_ErrorType;	//0：OK; 1：婚礼不存在; 2：婚礼参加玩家已经满了
        public string m_strError = string.Empty;
        public GameMsg_S2C_TryEnterWeddingRoomFail()
            : base(GameMsgType.MSG_S2C_TryEnterWeddingRoomFail)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RoomId = DataIn.GetUInt();
            m_ErrorType = DataIn.GetByte();
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TryEnterWeddingRoomFail();
        }
    }
}
