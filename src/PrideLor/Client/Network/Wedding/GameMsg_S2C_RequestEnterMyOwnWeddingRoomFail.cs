/*
 * Decodes a failed attempt to enter the caller's own wedding room as an error byte followed by an
 * error text. It is constructed with MSG_S2C_EnterMyOwnWeddingRoomFail, a type name that lacks the
 * class's Request prefix.
 */
namespace PrideLor.Client.Network.Wedding
{
    public class GameMsg_S2C_RequestEnterMyOwnWeddingRoomFail : GameMsgBase
    {

        public byte m_ErrorType;	//0:还没有属于自己的婚礼房间; 1：婚礼不存在了; 2：婚礼参加玩家已经满了
        public string m_strError = string.Empty;
        public GameMsg_S2C_RequestEnterMyOwnWeddingRoomFail()
            : base(GameMsgType.MSG_S2C_EnterMyOwnWeddingRoomFail)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorType = DataIn.GetByte();
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestEnterMyOwnWeddingRoomFail();
        }
    }
}
