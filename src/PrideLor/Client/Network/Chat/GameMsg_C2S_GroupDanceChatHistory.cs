/*
 * Requests group dance chat history. The message has no payload, so doEncode writes nothing and
 * reports success.
 */
namespace PrideLor.Client.Network.Chat
{
    public class GameMsg_C2S_GroupDanceChatHistory : GameMsgBase
    {
        public GameMsg_C2S_GroupDanceChatHistory() : base(GameMsgType.MSG_C2S_GroupDanceChatHistory)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
