/*
 * Registers four month card replies with the network observer and copies the fields each one
 * carries into the static MonthCardData. The request reply and the open reply set both the card
 * state and the gift flag. The renew reply sets only the state, and the reward reply sets only the
 * gift flag. Each handler casts the message and does nothing when it is of another type.
 */
using PrideLor.Client.Network;
using PrideLor.Client.Network.MonthCard;

namespace PrideLor.Client.Logic.MonthCard
{
    /// <summary>
    /// Keeps MonthCardData in step with the month card replies; the shortcut bar refreshes its
    /// month card button from it on the same replies.
    /// </summary>
    public class MonthCardLogic : BaseLogic
    {
        public MonthCardLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        /// <summary>
        /// Factory around the constructor. The instance handles messages only after
        /// RegistNetMessage has run.
        /// </summary>
        public static MonthCardLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new MonthCardLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            // The base registration runs first, then this class adds its own handlers.
            base.RegistNetMessage();

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestMonthCardRes, OnRequestMonthCardRes);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DredgeMonthCardSuc, OnDredgeMonthCardSuc);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RenewMonthCardSuc, OnRenewMonthCardSuc);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetMonthCardRewardsSuc, OnGetMonthCardRewardsSuc);
        }

        private void OnRequestMonthCardRes(GameMsgBase msg)
        {
            GameMsg_S2C_RequestMonthCardRes res = msg as GameMsg_S2C_RequestMonthCardRes;
            if (res != null)
            {
                MonthCardData.m_MonthCardState = res.m_MonthCardState;
                MonthCardData.m_GetGift = res.m_GetGift;
            }
        }

        private void OnDredgeMonthCardSuc(GameMsgBase msg)
        {
            GameMsg_S2C_DredgeMonthCardSuc res = msg as GameMsg_S2C_DredgeMonthCardSuc;
            if (res != null)
            {
                MonthCardData.m_MonthCardState = res.m_MonthCardState;
                MonthCardData.m_GetGift = res.m_GetGift;
            }
        }

        private void OnRenewMonthCardSuc(GameMsgBase msg)
        {
            GameMsg_S2C_RenewMonthCardSuc res = msg as GameMsg_S2C_RenewMonthCardSuc;
            if (res != null)
            {
                // Renewing leaves the gift flag as it was.
                MonthCardData.m_MonthCardState = res.m_MonthCardState;
            }
        }

        private void OnGetMonthCardRewardsSuc(GameMsgBase msg)
        {
            GameMsg_S2C_GetMonthCardRewardsSuc res = msg as GameMsg_S2C_GetMonthCardRewardsSuc;
            if (res != null)
            {
                // Taking the rewards leaves the card state as it was.
                MonthCardData.m_GetGift = res.m_GetGift;
            }
        }
    }
}
