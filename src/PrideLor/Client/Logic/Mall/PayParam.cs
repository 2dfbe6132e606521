using PrideLor.Client.Common;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.Mall;

namespace PrideLor.Client.Logic.Mall
{
    /// <summary>
    /// A price with what to call when it can be paid and when a recharge is needed.
    /// </summary>
    public class PayParam
    {
        public IPayInfo m_PayInfo;
        public Callback m_ChargeCB;
        public CallBKWithData m_BuyGoodsCB;
    }
}
