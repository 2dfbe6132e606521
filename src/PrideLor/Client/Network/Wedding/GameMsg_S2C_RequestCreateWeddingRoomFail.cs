
/*
 * Decodes a failed wedding-room creation as an error byte, an error text read with
 * GetPerfixString, and then the 32-bit m_ItemNum. The three reads must keep this order to line up
 * with the incoming layout.
 */
namespace PrideLor.Client.Network.Wedding
{
    public class GameMsg_S2C_RequestCreateWeddingRoomFail : GameMsgBase
    {
        public byte m_ErrorType;	//0：已经创建过次婚礼；1:创建婚礼失败; 2. 钱不够; 3:性别不对
        public string m_strError = string.Empty;
        public int m_ItemNum = 0; // 证书数量

        public GameMsg_S2C_RequestCreateWeddingRoomFail()
            : base(GameMsgType.MSG_S2C_RequestCreateWeddingRoomFail)
        {

        }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorType = DataIn.GetByte();
            m_strError = DataIn.GetPerfixString();
            m_ItemNum = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestCreateWeddingRoomFail();
        }
    }
}
