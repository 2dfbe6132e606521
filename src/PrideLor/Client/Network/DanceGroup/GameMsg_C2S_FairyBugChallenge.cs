/*
 * Request carrying a single int, m_nTime, which doEncode writes. The message type comes from the
 * base constructor.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    public class GameMsg_C2S_FairyBugChallenge : GameMsgBase
    {
        public int m_nTime;

        public GameMsg_C2S_FairyBugChallenge()
            : base(GameMsgType.MSG_C2S_FairyLandBuyChanllengeTimes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_nTime);
            return true;
        }
    }
}
