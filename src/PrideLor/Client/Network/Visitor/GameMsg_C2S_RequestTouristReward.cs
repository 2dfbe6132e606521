/*
 * Sends a tourist reward request with no payload; doEncode writes nothing, so only the message
 * type identifies it.
 */
namespace PrideLor.Client.Network.Visitor
{
    public class GameMsg_C2S_RequestTouristReward : GameMsgBase
    {
        public GameMsg_C2S_RequestTouristReward()
            : base(GameMsgType.MSG_C2S_RequestTouristReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
