/*
 * Decodes the full activity snapshot from one buffer by handing it to seventeen activity decoders
 * in turn; each reads its own part and leaves the buffer positioned for the next. All targets are
 * created up front, so doDecode never meets a null field, and it returns true whatever the readers
 * consume.
 */
namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// Its body is every activity, in the order AllActivityData.SerializeAllActivity takes them.
    /// </summary>
    public class GameMsg_S2C_GetAllActivitiesInfoSuc : GameMsgBase
    {
        /// <summary>
        /// One object per activity, decoded in place; only the order of calls in doDecode fixes the
        /// wire layout, not the order of these fields.
        /// </summary>
        public ChargeRewardActivityInfo m_ChargeReward = new ChargeRewardActivityInfo();
        public ItemRewardActivityInfo m_ItemReward = new ItemRewardActivityInfo();
        public HourlyOnlineActivityInfo m_HourlyOnline = new HourlyOnlineActivityInfo();
        public PlainTextActivityInfo m_PlainText = new PlainTextActivityInfo();
        public OnLineTimeRewardInfo m_OnLineTime = new OnLineTimeRewardInfo();
        public CMallShareActivityInfo m_MallShareActivityInfo = new CMallShareActivityInfo();
        public CStudioShareActivityInfo m_StudioShareActivitiInfo = new CStudioShareActivityInfo();
        public CumulativeSpendForMedalActivityData m_MedalSpendActivitiInfo = new CumulativeSpendForMedalActivityData();
        public BuyItemGotMedalActivityData m_MedalBuyItemActivitiInfo = new BuyItemGotMedalActivityData();
        public SpendRewardActivityInfo m_SpendReward = new SpendRewardActivityInfo();
        public DanceGroupRedEnvelopeInfo m_RedEnvelopeInfo = new DanceGroupRedEnvelopeInfo();
        public ExchangeSealInfo m_ExchangeSealInfo = new ExchangeSealInfo();
        public ProprietaryActivityInfo m_proprietaryInfo = new ProprietaryActivityInfo();
        public ExpenseAndRechargeDay m_ExpenseAndRechargeDay = new ExpenseAndRechargeDay();
        public OldUserReturnInfo m_OldReturnInfo = new OldUserReturnInfo();
        public OldUserInviteShareInfo m_OldReturnShareInfo = new OldUserInviteShareInfo();
        public FresherRewardData m_FresherRewardDataInfo = new FresherRewardData();

        public GameMsg_S2C_GetAllActivitiesInfoSuc()
            : base(GameMsgType.MSG_S2C_GetAllActivitiesInfoSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // These calls are the wire layout: moving, adding or dropping one makes every later
            // decoder read another activity's bytes.
            m_ChargeReward.doDecode(DataIn);
            m_ItemReward.doDecode(DataIn);
            m_HourlyOnline.doDecode(DataIn);
            m_PlainText.doDecode(DataIn);
            m_OnLineTime.doDecode(DataIn);
            m_MallShareActivityInfo.doDecode(DataIn);
            m_StudioShareActivitiInfo.doDecode(DataIn);
            m_MedalSpendActivitiInfo.doDecode(DataIn);
            m_MedalBuyItemActivitiInfo.doDecode(DataIn);
            m_SpendReward.doDecode(DataIn);
            m_RedEnvelopeInfo.doDecode(DataIn);
            m_ExchangeSealInfo.doDecode(DataIn);
            m_proprietaryInfo.doDecode(DataIn);
            m_ExpenseAndRechargeDay.doDecode(DataIn);
            m_OldReturnInfo.doDecode(DataIn);
            m_OldReturnShareInfo.doDecode(DataIn);
            // Last part of the body; nothing is read after it.
            m_FresherRewardDataInfo.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetAllActivitiesInfoSuc();
        }
    }
}
