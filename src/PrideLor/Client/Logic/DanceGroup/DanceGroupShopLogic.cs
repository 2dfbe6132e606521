/*
 * Passes the three shop replies on to DanceGroupShopData. Info and exchange replies take effect
 * only when m_nErrorType is 0; any other value drops the reply without touching the data or
 * showing anything. Reset notices carry no error field and always apply their index array.
 */
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;

namespace PrideLor.Client.Logic.DanceGroup
{
    /// <summary>
    /// 舞团商店: keeps the shop's list, its exchanges and its resets in DanceGroupShopData; the shop
    /// window redraws from there on the same messages.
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

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupShopGetInfoResult, OnGetShopInfo);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupShopExchangeResult, OnExchangeResult);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupShopItemReset, OnItemReset);
        }

        private void OnGetShopInfo(GameMsgBase msg)
        {
            GameMsg_S2C_DanceGroupShopGetInfoResult res = msg as GameMsg_S2C_DanceGroupShopGetInfoResult;
            // Only 0 counts as success: a reply with error type 3 skips SerializeShopInfo
            // entirely.
            if (res != null && res.m_nErrorType == 0)
            {
                DanceGroupShopData.SerializeShopInfo(res.m_ListShopInfo);
            }
        }

        private void OnExchangeResult(GameMsgBase msg)
        {
            GameMsg_S2C_DanceGroupShopExchangeResult res = msg as GameMsg_S2C_DanceGroupShopExchangeResult;
            if (res != null && res.m_nErrorType == 0)
            {
                // Only the index of the exchanged entry is passed on; DanceGroupShopData works out
                // the change from it.
                DanceGroupShopData.OnExchanged(res.m_nIndex);
            }
        }

        private void OnItemReset(GameMsgBase msg)
        {
            GameMsg_S2C_DanceGroupShopItemReset res = msg as GameMsg_S2C_DanceGroupShopItemReset;
            if (res != null)
            {
                // The reset index array is passed as received.
                DanceGroupShopData.ResetItems(res.m_ResetIndexArr);
            }
        }
    }
}
