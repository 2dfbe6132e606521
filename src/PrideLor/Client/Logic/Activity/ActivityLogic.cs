/*
 * Registers one handler per activity reply and hands the cast message, or one field of it, to
 * AllActivityData. Each handler casts with as and skips a message of another type, except the CD
 * key and bind handlers, which pass the cast result on even when it is null. The daily recharge
 * reward also needs error 0 before anything is stored. Replies reach these handlers only after
 * RegistNetMessage has added them.
 */
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Network.Charge;
using PrideLor.Client.Network.Item;

namespace PrideLor.Client.Logic.Activity
{
    /// <summary>
    /// Puts the activity replies into AllActivityData; the activity center and the shortcut bar
    /// redraw from it on the same replies.
    /// </summary>
    public class ActivityLogic : BaseLogic
    {
        /// <summary>
        /// The observer is kept in the base; no handler is added until RegistNetMessage runs.
        /// </summary>
        public ActivityLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        /// <summary>
        /// Returns a new instance on each call, with nothing registered yet.
        /// </summary>
        public static ActivityLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new ActivityLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            // The base registration runs first, then this class adds its own handlers.
            base.RegistNetMessage();

            // Each message type maps to one handler below; the handler receives GameMsgBase and
            // does its own cast.
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetAllActivitiesInfoSuc, OnGetAllActivitiesInfo);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCDKeyInfoSuc, OnGetCDKeyInfo);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetBindInfoSuc, OnGetBindInfo);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFestivalFreeGiftInfoSuc, OnGetFestivalFreeGiftInfo);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFestivalWishInfoSuc, OnGetFestivalWishInfo);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFestivalBlessInfoSuc, OnGetFestivalBlessInfo);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ActivityWeightConfig, OnActivityWeightConfig);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateOnlineRewardInfo, OnUpdateOnlineRewardInfo);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetOnlineRewardSuc, OnGetOnlineRewardSuc);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetDailyRechargeSpendRewardResult, OnGetDailyRechargeSpendReward);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCumulativeRechargeRewardSuc, OnGetChargeRewardSuc);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCumulativeSpendRewardSuc, OnGetSpendRewardSuc);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ExchangeItemSuc, OnExchangeItemSuc);
        }

        private void OnGetAllActivitiesInfo(GameMsgBase msg)
        {
            GameMsg_S2C_GetAllActivitiesInfoSuc res = msg as GameMsg_S2C_GetAllActivitiesInfoSuc;
            if (res != null)
            {
                // The whole reply goes to AllActivityData, not one field of it.
                AllActivityData.SerializeAllActivity(res);
            }
        }

        private void OnGetCDKeyInfo(GameMsgBase msg)
        {
            // The as result is passed on unchecked, so a message of another type reaches
            // SerializeCDKData as null.
            AllActivityData.SerializeCDKData(msg as GameMsg_S2C_GetCDKeyInfoSuc);
        }

        private void OnGetBindInfo(GameMsgBase msg)
        {
            // Like the CD key handler, this passes the cast result without a null check.
            AllActivityData.SerializeBindData(msg as GameMsg_S2C_GetBindInfoSuc);
        }

        private void OnGetFestivalFreeGiftInfo(GameMsgBase msg)
        {
            GameMsg_S2C_GetFestivalFreeGiftInfoSuc res = msg as GameMsg_S2C_GetFestivalFreeGiftInfoSuc;
            if (res != null)
            {
                AllActivityData.SerializeFestivalFreeGift(res);
            }
        }

        private void OnGetFestivalWishInfo(GameMsgBase msg)
        {
            GameMsg_S2C_GetFestivalWishInfoSuc res = msg as GameMsg_S2C_GetFestivalWishInfoSuc;
            if (res != null)
            {
                AllActivityData.SerializeFestivalWish(res);
            }
        }

        private void OnGetFestivalBlessInfo(GameMsgBase msg)
        {
            GameMsg_S2C_GetFestivalBlessInfoSuc res = msg as GameMsg_S2C_GetFestivalBlessInfoSuc;
            if (res != null)
            {
                AllActivityData.SerializeFestivalBless(res);
            }
        }

        private void OnActivityWeightConfig(GameMsgBase msg)
        {
            GameMsg_S2C_ActivityWeightConfig res = msg as GameMsg_S2C_ActivityWeightConfig;
            if (res != null)
            {
                // Only the weight config field is passed on.
                AllActivityData.UpdateActivityWeightConfig(res.m_activityWeightConfig);
            }
        }

        private void OnUpdateOnlineRewardInfo(GameMsgBase msg)
        {
            GameMsg_S2C_UpdateOnlineRewardInfo res = msg as GameMsg_S2C_UpdateOnlineRewardInfo;
            if (res != null)
            {
                // Only the reply's m_NewInfo is passed on.
                AllActivityData.SetOlTimeInfo(res.m_NewInfo);
            }
        }

        private void OnGetOnlineRewardSuc(GameMsgBase msg)
        {
            GameMsg_S2C_GetOnlineRewardSuc res = msg as GameMsg_S2C_GetOnlineRewardSuc;
            if (res != null)
            {
                // Passes m_NextInfo and m_CurIndex together, in that order.
                AllActivityData.GetOlTimeSuc(res.m_NextInfo, res.m_CurIndex);
            }
        }

        /// <summary>
        /// Error 0 means the reward was taken; any other value leaves the reward open.
        /// </summary>
        private void OnGetDailyRechargeSpendReward(GameMsgBase msg)
        {
            GameMsg_S2C_GetDailyRechargeSpendRewardResult res = msg as GameMsg_S2C_GetDailyRechargeSpendRewardResult;
            // A null message and a nonzero error both leave the data unchanged; m_nIndex picks the
            // entry that is refreshed.
            if (res != null && res.m_nError == 0)
            {
                AllActivityData.RefreshRechargeSpendData(res.m_nIndex);
            }
        }

        private void OnGetChargeRewardSuc(GameMsgBase msg)
        {
            GameMsg_S2C_GetCumulativeRechargeRewardSuc res = msg as GameMsg_S2C_GetCumulativeRechargeRewardSuc;
            if (res != null)
            {
                // Only the level from the reply is passed on; the recharge and spend rewards go to
                // separate methods.
                AllActivityData.GetChargeRewardSuc(res.m_nLevel);
            }
        }

        private void OnGetSpendRewardSuc(GameMsgBase msg)
        {
            GameMsg_S2C_GetCumulativeSpendRewardSuc res = msg as GameMsg_S2C_GetCumulativeSpendRewardSuc;
            if (res != null)
            {
                // Same as the recharge handler, but for the spend reward level.
                AllActivityData.GetSpendRewardSuc(res.m_nLevel);
            }
        }

        /// <summary>
        /// The exchanged tier's cost is taken from the items counted.
        /// </summary>
        private void OnExchangeItemSuc(GameMsgBase msg)
        {
            GameMsg_S2C_ExchangeItemSuc res = msg as GameMsg_S2C_ExchangeItemSuc;
            if (res != null)
            {
                // The reply's m_nLevel is the index given to ChangeCoinCountByIndex.
                AllActivityData.ChangeCoinCountByIndex(res.m_nLevel);
            }
        }
    }
}
