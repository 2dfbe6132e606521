using PrideLor.Client.Network;

namespace PrideLor.Client.Logic.Rank
{
    /// <summary>
    /// 排行榜. The ranking screen takes the ranking types and top-one replies itself.
    /// </summary>
    public class RankingLogic : BaseLogic
    {
        public RankingLogic(NetMsgObserver netObserver) : base(netObserver)
        {
        }

        public static RankingLogic CreatLogic(NetMsgObserver netObserver)
        {
            return new RankingLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
        }
    }
}
