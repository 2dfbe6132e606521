
/*
 * Asks for tourist reward information with an empty body: doEncode writes nothing and returns
 * true.
 */
namespace PrideLor.Client.Network.Visitor
{
    public class GameMsg_C2S_TouristRewardInfo : GameMsgBase
    {
        public GameMsg_C2S_TouristRewardInfo()
            : base(GameMsgType.MSG_C2S_TouristRewardInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
