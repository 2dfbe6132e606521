/*
 * Decodes the server reply to an auto speech send as a single bool success flag. CreateMsg returns
 * a new empty instance.
 */
namespace PrideLor.Client.Network.Chat
{
    public class GameMsg_S2C_AutoSpeechResponse : GameMsgBase
    {
        public bool m_bSendSuc;

        public GameMsg_S2C_AutoSpeechResponse() : base(GameMsgType.MSG_S2C_AutoChatResponse)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AutoSpeechResponse();
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            this.m_bSendSuc = DataIn.GetBool();
            return true;
        }
    }
}
