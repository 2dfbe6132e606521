/*
 * Registers three magic array replies and writes them into MagicArrayData. The configuration and
 * exchange-list replies replace the stored lists with the reply's own. The free-call notice sets
 * one array's countdown to 0, which makes HasFreeCall return true.
 */
using PrideLor.Client.Network;
using PrideLor.Client.Network.MagicArray;

namespace PrideLor.Client.Logic.MagicArray
{
    /// <summary>
    /// Keeps MagicArrayData in step with the magic array configuration, the exchange list and the
    /// free-call notices; the magic array windows and the shortcut bar read it.
    /// </summary>
    public class MagicArrayLogic : BaseLogic
    {
        public MagicArrayLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static MagicArrayLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new MagicArrayLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncMagicArrayConfig, OnSyncMagicArrayConfig);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestExchangeListRes, OnRequestExchangeListRes);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NoticeFreeCallMagicArray, OnNoticeFreeCall);
        }

        private void OnSyncMagicArrayConfig(GameMsgBase msg)
        {
            GameMsg_S2C_SyncMagicArrayConfig res = msg as GameMsg_S2C_SyncMagicArrayConfig;
            if (res != null)
            {
                // The configuration carries the coin type and price but not the exchange item id,
                // which only the exchange-list reply sets.
                MagicArrayData.m_nExchangeMoneyType = res.m_nExchangeMoneyType;
                MagicArrayData.m_nExchangeMoneyCount = res.m_mExchangeMoneyCount;
                // The list is replaced, so countdowns ticked down on the old entries are dropped
                // in favour of the reply's values.
                MagicArrayData.m_ListMagicArray = res.m_ListMagicArray;
            }
        }

        private void OnRequestExchangeListRes(GameMsgBase msg)
        {
            GameMsg_S2C_RequestExchangeListRes res = msg as GameMsg_S2C_RequestExchangeListRes;
            if (res != null)
            {
                MagicArrayData.m_nExchangeItemID = res.m_nLwCoinID;
                MagicArrayData.m_ListExchangeInfo = res.m_ListExchangeItem;
            }
        }

        private void OnNoticeFreeCall(GameMsgBase msg)
        {
            GameMsg_S2C_NoticeFreeCallMagicArray res = msg as GameMsg_S2C_NoticeFreeCallMagicArray;
            if (res != null)
            {
                // A notice for an index not in the current list, for example one arriving before
                // any configuration, changes nothing.
                MagicArrayInfo info = MagicArrayData.GetMagicArrayInfoByIndex(res.m_nIndex);
                if (info != null)
                {
                    info.m_nFreeChanceCD = 0;
                }
            }
        }
    }
}
