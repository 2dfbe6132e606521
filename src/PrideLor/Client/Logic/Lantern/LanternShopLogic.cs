/*
 * Connects the lantern shop network messages to LanternShopData. The info result replaces the shop
 * data and guide list. An exchange request sends the chosen value and starts a wait for its
 * result, and a successful result rearranges the shown list so that items now owned move to the
 * end.
 */
using System;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Logic.Loading;

namespace PrideLor.Client.Logic.Lantern
{
    public class LanternShopLogic : BaseLogic
    {
        public LanternShopLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {

        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetLanternShopInfoResult, OnGetLanternShopInfo);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ExchangeLanternResult, OnExchangeLanternShopItem);
        }

        public static LanternShopLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new LanternShopLogic(netObserver);
        }

        /// <summary>
        /// 获取灯笼商城数据
        /// </summary>
        /// <param name="msg"></param>
        private void OnGetLanternShopInfo(GameMsgBase msg)
        {
            GameMsg_S2C_GetLanternInfoResult getInfo = msg as GameMsg_S2C_GetLanternInfoResult;
            if (getInfo != null)
            {
                LanternShopData.SerializeLanternShopExchange(getInfo.m_GuideShowIndex, getInfo.m_ListShopInfo);
            }
        }

        /// <summary>
        /// 请求兑换物品
        /// </summary>
        /// <param name="itemID"></param>
        public static void RequestExchangeItem(UInt32 itemID)
        {
            // The argument goes into m_nIndex. Affordability is not checked here; CheckCanExchange
            // is separate.
            NetworkMgr.SendMsg(new GameMsg_C2S_ExchangeLanternItem()
            {
                m_nIndex = itemID
            });
            MsgWaitMgr.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_ExchangeLanternResult });
        }

        /// <summary>
        /// 兑换物品
        /// </summary>
        /// <param name="msg"></param>
        private void OnExchangeLanternShopItem(GameMsgBase msg)
        {
            GameMsg_S2C_ExchangeLanternResult getMsg = msg as GameMsg_S2C_ExchangeLanternResult;
            // Only an error type of 0 refreshes. The current sorted or filtered list is
            // rearranged, so it keeps its filter and its order within the unowned and owned
            // groups.
            if (getMsg != null && getMsg.m_nErrorType == 0)
            {
                //直接刷新商城灯笼商城列表
                LanternShopData.ArrangeExchangeList(LanternShopData.SortShopInfoList);
            }
        }
    }
}
