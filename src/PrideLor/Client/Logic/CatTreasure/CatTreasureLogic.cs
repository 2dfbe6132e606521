using PrideLor.Client.Network;
using PrideLor.Client.Network.CatTreasure;

namespace PrideLor.Client.Logic.CatTreasure
{
    /// <summary>
    /// Asks for the chosen cat treasure's info (the reply opens its window, which shows the info
    /// kept here) and keeps the free shakes and the bound-MB treasure's time window in
    /// CatTreasureData.
    /// </summary>
    public class CatTreasureLogic : BaseLogic
    {
        public CatTreasureLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static CatTreasureLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new CatTreasureLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FreeCallRefresh, OnFreeCallRefresh);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BindMBTreasureStart, OnBindMBTreasureStart);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCatTreasureInfoSuc, OnGetCatTreasureInfoSuc);
        }

        public static void RequestTreasureInfo()
        {
            GameMsg_C2S_GetCatTreasureInfo msg = new GameMsg_C2S_GetCatTreasureInfo();
            msg.m_TreasureType = (byte)CatTreasureData.TreasureType;
            NetworkMgr.SendMsg(msg);
        }

        private void OnGetCatTreasureInfoSuc(GameMsgBase msg)
        {
            CatTreasureData.m_TreasureInfo = msg as GameMsg_S2C_GetCatTreasureInfoSuc;
        }

        private void OnFreeCallRefresh(GameMsgBase msg)
        {
            GameMsg_S2C_FreeCallRefresh res = msg as GameMsg_S2C_FreeCallRefresh;
            if (res != null)
            {
                CatTreasureData.m_MoneyIsFree = res.m_MoneyIsFree;
                CatTreasureData.m_BindMBIsFree = res.m_BindMBIsFree;
            }
        }

        /// <summary>
        /// The times are the server's clock: the window is open from m_nStartTime until
        /// m_nEndTime, and m_nNowTime says where the server stands in it.
        /// </summary>
        private void OnBindMBTreasureStart(GameMsgBase msg)
        {
            GameMsg_S2C_BindMBTreasureStart res = msg as GameMsg_S2C_BindMBTreasureStart;
            if (res != null)
            {
                CatTreasureData.IsOpenBindMB = res.m_nNowTime >= res.m_nStartTime && res.m_nNowTime < res.m_nEndTime;
                CatTreasureData.m_StartCDTime = res.m_nNowTime < res.m_nStartTime ? res.m_nStartTime - res.m_nNowTime : 0f;
                CatTreasureData.m_CloseCDTime = res.m_nNowTime < res.m_nEndTime ? res.m_nEndTime - res.m_nNowTime : 0f;
            }
        }
    }
}
