/*
 * Reply to the challenge-times purchase: a result byte and then the used purchase count as an int,
 * read in that order. CreateMsg returns a new instance typed as GameMsgBase.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.DanceGroup
{
    public class GameMsg_S2C_FairyBugChallenge : GameMsgBase
    {
        public byte m_Res;
        public int m_nUsedBuyTimes;
        
        public GameMsg_S2C_FairyBugChallenge()
            : base(GameMsgType.MSG_S2C_FairyLandBuyChanllengeTimes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_Res = DataIn.GetByte();
            m_nUsedBuyTimes = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FairyBugChallenge();
        }
    }
}
