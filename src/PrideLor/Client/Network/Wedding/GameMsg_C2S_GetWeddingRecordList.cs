
/*
 * Requests the wedding record list; nothing is written, so the message type alone forms the
 * request.
 */
namespace PrideLor.Client.Network.Wedding
{
    public class GameMsg_C2S_GetWeddingRecordList : GameMsgBase
    {

        public GameMsg_C2S_GetWeddingRecordList()
            : base(GameMsgType.MSG_C2S_GetWeddingRecordList)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
