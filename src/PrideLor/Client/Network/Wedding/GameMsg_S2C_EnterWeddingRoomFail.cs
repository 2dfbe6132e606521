
/*
 * Decodes a failed wedding-room entry as an error code byte followed by an error text. The code
 * values are listed beside m_ErrorType, and m_strError is read right after it with
 * GetPerfixString.
 */
namespace PrideLor.Client.Network.Wedding
{
    public class GameMsg_S2C_EnterWeddingRoomFail : GameMsgBase
    {
        public byte m_ErrorType;	//0：婚礼房间已经满; 1：婚礼不在了; 2：密码错误; 10：黑名单
        public string m_strError = string.Empty;
        public GameMsg_S2C_EnterWeddingRoomFail()
            : base(GameMsgType.MSG_S2C_EnterWeddingRoomFail)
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
            return new GameMsg_S2C_EnterWeddingRoomFail();
        }
    }
}
