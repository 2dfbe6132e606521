using PrideLor.Client.Network;
using PrideLor.Client.Network.OneYuan;

namespace PrideLor.Client.Logic.OneYuan
{
    /// <summary>
    /// Keeps OneYuanData in step with the one-yuan purchase on offer; the purchase window and the
    /// shortcut bar redraw from it on the same replies.
    /// </summary>
    public class OneYuanPurchaseLogic : BaseLogic
    {
        public OneYuanPurchaseLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static OneYuanPurchaseLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new OneYuanPurchaseLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UnitaryBuyStatus, OnUnitaryBuyStatus);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetUnitaryBuyInfoRes, OnGetUnitaryBuyInfoRes);
        }

        private void OnUnitaryBuyStatus(GameMsgBase msg)
        {
            GameMsg_S2C_UnitaryBuyStatus res = msg as GameMsg_S2C_UnitaryBuyStatus;
            if (res != null)
            {
                OneYuanData.OneYuanType = res.m_nUnitaryType;
            }
        }

        /// <summary>
        /// Result 0 carries the offer; any other result leaves the one held.
        /// </summary>
        private void OnGetUnitaryBuyInfoRes(GameMsgBase msg)
        {
            GameMsg_S2C_GetUnitaryBuyInfoRes res = msg as GameMsg_S2C_GetUnitaryBuyInfoRes;
            if (res != null && res.m_nResult == 0)
            {
                OneYuanData.m_BuyInfo = res.m_cInfo;
            }
        }
    }
}
