/*
 * Defines the recharge messages: first-payment notices and requests, recharge reward switches and
 * rules, quota recharge results and cumulative recharge info. A rules response holds a list of
 * ChargeRuleMsg, each holding a list of ChargeRuleVipInfoMsg, each with separate male and female
 * RewardItemElem lists, so one response runs three levels of ushort-counted loops. Every client
 * request here has an empty payload and returns true from doEncode. All reads come from one
 * NetReadBuffer in fixed order, so each nested decoder must read exactly its own fields for the
 * next record to line up.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Charge
{
    //新服务器充值公式
    public class ChargeRuleMsg
    {
        // M币充值额度区间下限
        public int m_nChargeRangeLower;
        // M币充值额度区间上限（0代表最大值）
        public int m_nChargeRangeUpper;
        /// <summary>
        /// Created with the object. doDecode appends to it without clearing, so the responses in
        /// this file decode each rule into a new ChargeRuleMsg.
        /// </summary>
        public List<ChargeRuleVipInfoMsg> m_ListVipInfo = new List<ChargeRuleVipInfoMsg>();
        public ChargeRuleMsg()
        {
           
        }
        /// <summary>
        /// Reads the two range bounds as ints, then a ushort count of VIP tiers. An upper bound of
        /// 0 is stored unchanged; nothing here turns it into a maximum.
        /// </summary>
        public bool doDecode(NetReadBuffer dataIn)
        {
            m_nChargeRangeLower = dataIn.GetInt();
            m_nChargeRangeUpper = dataIn.GetInt();
            ushort nNum = dataIn.GetUShort();
            for (int i = 0; i < nNum; i++)
            {
                ChargeRuleVipInfoMsg info = new ChargeRuleVipInfoMsg();
                info.doDecode(dataIn);
                m_ListVipInfo.Add(info);
            }
            return true;
        }
    }

    public class ChargeRuleVipInfoMsg
    {
        public ushort m_nVipLevLower;		//VIP等级下限
        public ushort m_nVipLevUpper;		//VIP等级上限
        public int m_nBMcoinRatio;			//返回B币比例
        public int m_nBMcoinQuota;			//返回B币上限
        public int m_nMoneyRatio;			//返回金钱比例
        public int m_nMoneyQuota;			//返回金钱上限
        public byte m_nQualityType;			//翻倍类型
        public List<RewardItemElem> m_MaleItemList;
        public List<RewardItemElem> m_FemaleItemList;

        public ChargeRuleVipInfoMsg()
        {
        }

        /// <summary>
        /// True for any nonzero m_nQualityType, since a byte cannot be negative.
        /// </summary>
        public bool IsShowReward
        {
            get { return m_nQualityType > 0; }
        }

        /// <summary>
        /// Reads the VIP bounds, the four ratio and quota ints and the quality byte. It then reads
        /// a male item list and a female item list, each after its own ushort count.
        /// </summary>
        public bool doDecode(NetReadBuffer dataIn)
        {
            m_nVipLevLower = dataIn.GetUShort();
            m_nVipLevUpper = dataIn.GetUShort();
            m_nBMcoinRatio = dataIn.GetInt();
            m_nBMcoinQuota = dataIn.GetInt();
            m_nMoneyRatio = dataIn.GetInt();
            m_nMoneyQuota = dataIn.GetInt();
            m_nQualityType = dataIn.GetByte();
            // The lists are created only if missing and are then appended to, so decoding the same
            // instance twice keeps the items from both reads.
            if (m_MaleItemList == null)
            {
                m_MaleItemList = new List<RewardItemElem>();
            }
            ushort nCount = dataIn.GetUShort();
            // One variable serves both loops, but each entry gets a new RewardItemElem, so the
            // list entries are separate objects.
            RewardItemElem itemElem = null;
            for (int i = 0; i < nCount; i++)
            {
                itemElem = new RewardItemElem();
                itemElem.doDecode(dataIn);
                m_MaleItemList.Add(itemElem);
            }
            if (m_FemaleItemList == null)
            {
                m_FemaleItemList = new List<RewardItemElem>();
            }
            nCount = dataIn.GetUShort();
            for (int i = 0; i < nCount; i++)
            {
                itemElem = new RewardItemElem();
                itemElem.doDecode(dataIn);
                m_FemaleItemList.Add(itemElem);
            }

            return true;
        }
    }

    //首次充值奖励
    public class GameMsg_S2C_FinishedFirstPayment : GameMsgBase
    {
        public int m_Money;									// 首冲时充值的元宝
        public int m_Mcoin;								// 首冲时充值的钻石
        public List<RewardItemElem> m_listRewards = new List<RewardItemElem>();

        public GameMsg_S2C_FinishedFirstPayment() : base(GameMsgType.MSG_S2C_FinishedFirstPayment) { }
        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_FinishedFirstPayment(); }
        /// <summary>
        /// Clears the reward list before reading, so a reused instance holds only this message's
        /// items. The two ints come first, then a ushort count of RewardItemElem.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_Money = DataIn.GetInt();
            m_Mcoin = DataIn.GetInt();
            m_listRewards.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                RewardItemElem info = new RewardItemElem();
                info.doDecode(DataIn);
                m_listRewards.Add(info);
            }

            return true;
        }
    }

    public class GameMsg_C2S_GetFirstPaymentRewards : GameMsgBase
    {
        public GameMsg_C2S_GetFirstPaymentRewards() : base(GameMsgType.MSG_C2S_GetFirstPaymentRewards) { }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    public class GameMsg_S2C_GetFirstPaymentRewardsRes : GameMsgBase
    {
        public List<ChargeRuleMsg> m_RuleList = new List<ChargeRuleMsg>();
        public List<RewardItemElem> m_listRewards = new List<RewardItemElem>();

        public GameMsg_S2C_GetFirstPaymentRewardsRes() : base(GameMsgType.MSG_S2C_GetFirstPaymentRewardsRes) { }
        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_GetFirstPaymentRewardsRes(); }
        /// <summary>
        /// Reads the rule list and then the reward list, each cleared first and each after its own
        /// ushort count.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RuleList.Clear();
            ushort nNum = DataIn.GetUShort();
            for (int i = 0; i < nNum; i++)
            {
                ChargeRuleMsg rule = new ChargeRuleMsg();
                rule.doDecode(DataIn);
                m_RuleList.Add(rule);
            }
            m_listRewards.Clear();
            ushort nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; i++)
            {
                RewardItemElem info = new RewardItemElem();
                info.doDecode(DataIn);
                m_listRewards.Add(info);
            }
            return true;
        }
    }

    //改变首冲状态
    public class GameMsg_S2C_FirstPaymentStateChange : GameMsgBase
    {
        public bool m_bFirstPaymentRewardsIsOpen;
        public GameMsg_S2C_FirstPaymentStateChange() : base(GameMsgType.MSG_S2C_FirstPaymentStateChange) { }
        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_FirstPaymentStateChange(); }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bFirstPaymentRewardsIsOpen = DataIn.GetBool();

            return true;
        }
    }

    public class GameMsg_C2S_RechargeRewardEnable : GameMsgBase
    {

        public GameMsg_C2S_RechargeRewardEnable() : base(GameMsgType.MSG_C2S_RechargeRewardEnable) { }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    public class GameMsg_S2C_RechargeRewardsEnableSuc : GameMsgBase
    {
        public bool m_bRewardOpenFlag;
        public GameMsg_S2C_RechargeRewardsEnableSuc() : base(GameMsgType.MSG_S2C_RechargeRewardsEnableSuc) { }
        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_RechargeRewardsEnableSuc(); }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bRewardOpenFlag = DataIn.GetBool();

            return true;
        }
    }

    public class GameMsg_C2S_GetRechargeRewardsRules : GameMsgBase
    {

        public GameMsg_C2S_GetRechargeRewardsRules() : base(GameMsgType.MSG_C2S_GetRechargeRewardsRules) { }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    public class GameMsg_S2C_GetRechargeRewardsRulesSuc : GameMsgBase
    {
        public List<ChargeRuleMsg> m_RuleList = new List<ChargeRuleMsg>();

        public GameMsg_S2C_GetRechargeRewardsRulesSuc() : base(GameMsgType.MSG_S2C_GetRechargeRewardsRulesSuc) { }
        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_GetRechargeRewardsRulesSuc(); }
        /// <summary>
        /// Same rule-list layout as GameMsg_S2C_GetFirstPaymentRewardsRes, without the reward list
        /// that follows it there.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RuleList.Clear();
            ushort nNum = DataIn.GetUShort();
            for (int i = 0; i < nNum; i++)
            {
                ChargeRuleMsg rule = new ChargeRuleMsg();
                rule.doDecode(DataIn);
                m_RuleList.Add(rule);
            }


            return true;
        }
    }

    public class GameMsg_C2S_RequsetQuotaInfo : GameMsgBase
    {
        public GameMsg_C2S_RequsetQuotaInfo() : base(GameMsgType.MSG_C2S_RequsetQuotaInfo) { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    public class GameMSG_S2C_QuotaRecharge : GameMsgBase
    {
        public string m_QuotaRechargeInfoList;
        public bool m_bIsSucceedReturn;
        public uint m_nGiftToMB;                    //赠送MB
        public uint m_nGiftToPtBind;                //赠送约币

        public GameMSG_S2C_QuotaRecharge() : base(GameMsgType.MSG_S2C_QuotaRecharge) { }
        public static GameMsgBase CreateMsg() { return new GameMSG_S2C_QuotaRecharge(); }
        /// <summary>
        /// Reads the info string, the success flag and the two gift amounts in that order. The
        /// string is stored as received and is not parsed here.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_QuotaRechargeInfoList = DataIn.GetPerfixString();
            m_bIsSucceedReturn = DataIn.GetBool();
            m_nGiftToMB = DataIn.GetUInt();
            m_nGiftToPtBind = DataIn.GetUInt();
            return true;
        }
    }

    //获取充值奖励
    public class GameMSG_S2C_SendRechargeRewardFinished : GameMsgBase
    {
        public List<RewardItemElem> m_RewardList;
        public GameMSG_S2C_SendRechargeRewardFinished() : base(GameMsgType.MSG_S2C_SendRechargeRewardFinished) { }
        public static GameMsgBase CreateMsg() { return new GameMSG_S2C_SendRechargeRewardFinished(); }
        /// <summary>
        /// Items are read only when m_RewardList is null, as it is on a new instance from
        /// CreateMsg. The list is then built from a ushort count.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (m_RewardList == null)
            {
                m_RewardList = new List<RewardItemElem>();
                ushort nCount = DataIn.GetUShort();
                for (int i = 0; i < nCount; i++)
                {
                    RewardItemElem ele = new RewardItemElem();
                    ele.doDecode(DataIn);
                    m_RewardList.Add(ele);
                }
            }

            return true;
        }
    }

    //累计充值请求
    public class GameMsg_C2S_GetLongActingRechargeInfo : GameMsgBase
    {
        public GameMsg_C2S_GetLongActingRechargeInfo()
            : base(GameMsgType.MSG_C2S_GetLongActingRechargeInfo)
        {

        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }


    //server->client 跨服累计充值功能需求变更，增加两个字段，省略排行榜字段
    public class GameMsg_S2C_GetLongActingRechargeInfo : GameMsgBase
    {	
        public uint m_nRewardLevel;
        public List<ReChargeRewardParam> m_ReChargeParams = new List<ReChargeRewardParam>();
        public GameMsg_S2C_GetLongActingRechargeInfo() : base(GameMsgType.MSG_S2C_GetLongActingRechargeInfo) { }
        /// <summary>
        /// Reads the parameter list before m_nRewardLevel, although the field is declared first.
        /// With a null buffer nothing is read and false is returned.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            bool bRes = false;
            if (DataIn != null)
            {
                ushort nNum = DataIn.GetUShort();
                // Cleared after the count is read and before appending, so a reused instance does
                // not keep earlier parameters.
                m_ReChargeParams.Clear();
                for (int i = 0; i < nNum; ++i)
                {
                    ReChargeRewardParam temParam = new ReChargeRewardParam();
                    temParam.doDecode(DataIn);
                    m_ReChargeParams.Add(temParam);
                }
                m_nRewardLevel = DataIn.GetUInt();
                bRes = true;
            }
            else
            {
                bRes = false;
            }
            return bRes;
        }
        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_GetLongActingRechargeInfo(); }
    }

    //客户端添加获取累充广播界面字段，当创建界面时，请求广播
    public class GameMsg_C2S_GetLongActingRechargeBroadcast : GameMsgBase
    {
        public GameMsg_C2S_GetLongActingRechargeBroadcast()
            : base(GameMsgType.MSG_C2S_GetLongActingRechargeBroadcast)
        {

        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
