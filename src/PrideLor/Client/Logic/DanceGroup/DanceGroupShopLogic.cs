using PrideLor.Client.Network;

namespace PrideLor.Client.Logic.DanceGroup
{
    /// <summary>
    /// 舞团商店. The shop window takes the shop replies itself while it is open.
    /// </summary>
    public class DanceGroupShopLogic : BaseLogic
    {
        public DanceGroupShopLogic(NetMsgObserver netObserver) : base(netObserver)
        {
        }

        public static DanceGroupShopLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new DanceGroupShopLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
        }
    }
}
