/*
 * Decodes two float settings for auto speech, the send spacing then the done spacing, read in that
 * order with GetFloat. The decode always reports success, and CreateMsg returns a fresh instance.
 */
namespace PrideLor.Client.Network.Chat
{
    public class GameMsg_S2C_SyncAutoChatInfo : GameMsgBase
    {
        public float m_nAutoSpeechSendSpace;
        public float m_nAutoSpeechDoneSpace;

        public GameMsg_S2C_SyncAutoChatInfo() : base(GameMsgType.MSG_S2C_SyncAutoChatInfo)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncAutoChatInfo();
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            this.m_nAutoSpeechSendSpace = DataIn.GetFloat();
            this.m_nAutoSpeechDoneSpace = DataIn.GetFloat();
            return true;
        }
    }
}
