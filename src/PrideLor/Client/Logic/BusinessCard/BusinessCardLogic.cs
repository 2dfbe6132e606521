using PrideLor.Client.Network;

namespace PrideLor.Client.Logic.BusinessCard
{
    /// <summary>
    /// 名片. The card editor takes the unlock and equip replies itself.
    /// </summary>
    public class BusinessCardLogic : BaseLogic
    {
        public BusinessCardLogic(NetMsgObserver netObserver) : base(netObserver)
        {
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
        }
    }
}
