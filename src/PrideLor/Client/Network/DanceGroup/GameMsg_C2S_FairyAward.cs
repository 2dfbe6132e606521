/*
 * Request with no body: the message type set in the constructor is the whole request.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    public class GameMsg_C2S_FairyAward : GameMsgBase
    {
        public GameMsg_C2S_FairyAward()
            : base(GameMsgType.MSG_C2S_FAIRYLAND_GET_YESTERDAY_RANK_REWARD)
        {

        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
