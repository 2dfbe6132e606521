/*
 * Decodes server data about activities, activeness rewards, announcements, redeem codes and
 * online-time rewards from NetReadBuffer, and encodes the matching client requests into
 * NetWriteBuffer. Most activity classes derive from CActivityCommonInfo: their doDecode runs the
 * base decode first, then reads their own fields only when CheckSelfActivityType matches
 * m_ActivityType against their own EActivityType value. ExchangeSealInfo is the exception: it
 * reads the type byte and header strings itself. Nested data (tiers, items, envelopes, icons) is
 * read as a ushort count followed by that many elements, each decoded by its own doDecode, so
 * every read must follow the server's write order exactly. Message classes fix their GameMsgType
 * in the constructor and pair doEncode or doDecode with, on the server side, a static CreateMsg
 * factory that returns a fresh instance.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Activity
{
    #region 充值返利活动的数据结构

    /// ChargeRewardActivityInfo
    public class ChargeRewardActivityInfo : CActivityCommonInfo
    {
        public uint m_nStartTime = 0;                       //活动开始时间
        public uint m_nEndTime = 0;                         //活动结束时间
        public string m_strTitle = string.Empty;            //活动标题
        public string m_strContent = string.Empty;          //活动内容
        public int m_nChargeGrandTotal = 0;                 //充值总额度
        /// <summary>
        /// Cleared at the start of every type-matching decode, so decoding again into the same
        /// instance replaces the tiers instead of adding to them.
        /// </summary>
        public List<ChargeRewardInfo> m_ListRewardInfo = new List<ChargeRewardInfo>();  //返利信息
        #region 公共接口

        /// <summary>
        /// Reads the base header first, then start time, end time, title, content, total and the
        /// tier list. Swapping any two reads shifts every later field. When the type does not
        /// match, only the base part is consumed and these fields keep their earlier values.
        /// </summary>
        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);
            // Runs after base.doDecode, so the check sees whatever m_ActivityType holds once the
            // base has read the shared header. A different activity type skips the whole block.
            if (CheckSelfActivityType())
            {

                m_nStartTime = DataIn.GetUInt();
                m_nEndTime = DataIn.GetUInt();

                m_strTitle = DataIn.GetPerfixString();
                m_strContent = DataIn.GetPerfixString();
                m_nChargeGrandTotal = DataIn.GetInt();

                m_ListRewardInfo.Clear();
                // The count is a ushort, so at most 65535 tiers. A count of 0 leaves the list
                // empty after the Clear above.
                ushort ListCount = DataIn.GetUShort();
                // Each pass hands the same buffer to ChargeRewardInfo.doDecode, which advances it
                // past exactly one tier before the next pass starts.
                for (int i = 0; i < ListCount; i++)
                {
                    ChargeRewardInfo info = new ChargeRewardInfo();
                    info.doDecode(DataIn);                    
                    m_ListRewardInfo.Add(info);
                }
            }           
        }

        /// <summary>
        /// Compares the stored type byte with this class's enum value cast to byte. For example, an
        /// m_ActivityType equal to (byte)EActivityType.ChargeReward returns true, and any other
        /// value returns false, so doDecode stops after the header.
        /// </summary>
        public override bool CheckSelfActivityType()
        {
            return (m_ActivityType == (byte)EActivityType.ChargeReward);
        }
        #endregion
    }

    /// <summary>
    /// One rebate tier inside ChargeRewardActivityInfo, filled only by that class's decode loop.
    /// </summary>
    public class ChargeRewardInfo
    {
        public byte m_nIndex = 0;                                       //返利索引
        public int m_nTarget = 0;                                       //返利元宝最低额度
        public List<RewardItemElem> m_listItem = new List<RewardItemElem>();     //返利道具
        public int m_nMoney = 0;                                        //返利银币
        public int m_nBindMCoin = 0;                                        //返利绑定货币

        public bool m_bAlreadyGet = false;                              //是否已经领取

        public ChargeRewardInfo()
        {

        }

        /// <summary>
        /// Wire order is index byte, target int, item list, money int, bind-currency int, then the
        /// claimed bool. The item list sits before the currency amounts here, while
        /// ExpenseAndRechargeInfo puts it after them, so the two tier layouts are not
        /// interchangeable.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nIndex = DataIn.GetByte();
            m_nTarget = DataIn.GetInt();

            // Cleared before reading, so a reused instance holds only the items of the latest
            // decode.
            m_listItem.Clear();
            // A count of 0 skips the loop and goes straight to the money field.
            ushort nItemCount = DataIn.GetUShort();
            for (ushort j = 0; j < nItemCount; j++)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                m_listItem.Add(item);
            }

            m_nMoney = DataIn.GetInt();
            m_nBindMCoin = DataIn.GetInt();

            // Last field of the tier. The next tier's index byte follows immediately in the
            // buffer.
            m_bAlreadyGet = DataIn.GetBool();
        }
    }

    #endregion

    #region CDKEY活动的数据结构

    /// <summary>
    /// Carries only the shared header plus a title and a content string. There is no list, so its
    /// decode consumes a fixed number of fields after the header.
    /// </summary>
    public class CDKeyActivityInfo : CActivityCommonInfo
    {
        public string m_Title = string.Empty;
        public string m_Content = string.Empty;

        public CDKeyActivityInfo()
        {

        }

        /// <summary>
        /// Reads title then content, and only when the type matches. Otherwise both keep their
        /// earlier values, empty on a fresh instance.
        /// </summary>
        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);
            if (CheckSelfActivityType())
            {                
                m_Title = DataIn.GetPerfixString();
                m_Content = DataIn.GetPerfixString();
            }
        }

        public override bool CheckSelfActivityType()
        {
            return (m_ActivityType == (byte)EActivityType.CDKEY);
        }
    }
    #endregion  

    #region 绑定邀请码活动数据结构

    /// <summary>
    /// One reward condition: a flag byte, a required level, a required accumulated recharge, silver
    /// money and an item list, in that wire order.
    /// </summary>
    public class BindInvCodeRewardInfo
    {

        /// <summary>
        /// Starts at 2 and keeps that value until doDecode overwrites it with the first byte read.
        /// </summary>
        public byte m_nReceivedFlag = 2;             //0待领取 1已领取 2未领取                                                                                                                                  
        public byte m_nLevel = 0;          //达成条件的等级等级
        public int m_nCumulation = 0;      //达成条件的累积充值                                                                                                                              
        public int m_nMoney = 0;           //返利银币                                                                                                                                                
        public List<RewardItemElem> m_listItem = new List<RewardItemElem>();  //返利道具   


        public BindInvCodeRewardInfo()
        {

        }

        /// <summary>
        /// The item list is the last field here, so its count must be exact: a wrong count would
        /// misread whatever the buffer holds next.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nReceivedFlag = DataIn.GetByte();

            m_nLevel = DataIn.GetByte();

            m_nCumulation = DataIn.GetInt();

            m_nMoney = DataIn.GetInt();

            m_listItem.Clear();
            ushort nItemCount = DataIn.GetUShort();
            for (ushort j = 0; j < nItemCount; j++)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                m_listItem.Add(item);
            }
        }
    }

    /// 绑定邀请码活动数据
    /// BindInvCodeActivityInfo
    public class BindInvCodeActivityInfo : CActivityCommonInfo
    {
        public string m_Title = string.Empty;           //活动标题
        public string m_Content = string.Empty;         //活动内容
        public int m_nMoney = 0;                        //活动奖励
        /// <summary>
        /// Holds plain RewardItemElem entries rather than tier objects, and is cleared on each
        /// type-matching decode.
        /// </summary>
        public List<RewardItemElem> m_ListRewardInfo = new List<RewardItemElem>();  //返利信息

        #region 公共接口

        /// <summary>
        /// Reads title and content, then the item list, and only then the money int.
        /// </summary>
        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);
            if (CheckSelfActivityType())
            {
                m_Title = DataIn.GetPerfixString();
                m_Content = DataIn.GetPerfixString();

                m_ListRewardInfo.Clear();
                ushort ListCount = DataIn.GetUShort();

                for (ushort i = 0; i < ListCount; i++)
                {
                    RewardItemElem item = new RewardItemElem();
                    item.doDecode(DataIn);

                    m_ListRewardInfo.Add(item);
                }
                // Read after the list, so its position depends on every item before it being
                // decoded in full.
                m_nMoney = DataIn.GetInt();
            }
        }

        public override bool CheckSelfActivityType()
        {
            return (m_ActivityType == (byte)EActivityType.BindInvCode);
        }

        #endregion
    }
    #endregion

    #region 舞团红包活动数据结构
    /// <summary>
    /// One exchangeable envelope: three uint fields read in declaration order, with no nested list.
    /// </summary>
    public class RedEnvelopeElem
    {
        public uint m_RealMoney = 0;          //可以兑换的红包金额数
        public uint m_MoneyType = 0;          //钱的类型，0--舞点，1--舞币
        public uint m_MoneyCount = 0;         //兑换消耗的钱

        /// <summary>
        /// Consumes exactly three uints, so DanceGroupRedEnvelopeInfo's loop moves to the next
        /// envelope right after this call.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_RealMoney = DataIn.GetUInt();
            m_MoneyType = DataIn.GetUInt();
            m_MoneyCount = DataIn.GetUInt();

        }
    }

    /// <summary>
    /// Its field order differs from ChargeRewardActivityInfo: title and content come before the
    /// start and end times here.
    /// </summary>
    public class DanceGroupRedEnvelopeInfo : CActivityCommonInfo
    {
        public uint m_nStartTime = 0;                       //活动开始时间
        public uint m_nEndTime = 0;                         //活动结束时间
        public string m_Title = string.Empty;               //活动标题
        public string m_Content = string.Empty;             //活动内容
        public List<RedEnvelopeElem> m_ListRedEnvelopeElem = new List<RedEnvelopeElem>();  //所有可兑换的红包数据

        #region 公共接口

        /// <summary>
        /// Reads title, content, start time, end time, then a ushort count of envelopes, each
        /// decoded by RedEnvelopeElem.
        /// </summary>
        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);
            if (CheckSelfActivityType())
            {
                m_Title = DataIn.GetPerfixString();
                m_Content = DataIn.GetPerfixString();
                m_nStartTime = DataIn.GetUInt();
                m_nEndTime = DataIn.GetUInt();

                // A count of 0 adds nothing and ends the decode.
                ushort ListCount = DataIn.GetUShort();

                for (ushort i = 0; i < ListCount; i++)
                {
                    RedEnvelopeElem info = new RedEnvelopeElem();
                    info.doDecode(DataIn);

                    m_ListRedEnvelopeElem.Add(info);
                }
            }
        }

        public override bool CheckSelfActivityType()
        {
            return (m_ActivityType == (byte)EActivityType.DanceGroupRedEnvelope);
        }

        #endregion
    }
    #endregion  

    #region 舞力回馈礼兑换活动数据结构

    /// <summary>
    /// A reward-exchange activity that builds its header by hand instead of calling the base
    /// decode. ClearData is the only place its list is emptied.
    /// </summary>
    public class ExchangeSealInfo : CActivityCommonInfo
    {

        public string mTitle = string.Empty;           //活动标题
        public string mContent = string.Empty;         //活动内容

        public List<RewardItemElem> mListRewardElem = new List<RewardItemElem>();  

        public ExchangeSealInfo()
        {

        }

        /// <summary>
        /// The layout differs from the other activity classes: a type byte, hot picture name,
        /// picture name, title, content, then the item list. Any base fields other than these three
        /// are not touched.
        /// </summary>
        public override void doDecode(NetReadBuffer DataIn)
        {
            // Stored before the check so CheckSelfActivityType sees it. If the type does not
            // match, only this single byte is consumed.
            m_ActivityType = DataIn.GetByte();

            if (CheckSelfActivityType())
            {
                // Set to true whenever the type matches. Nothing in this method sets it back to
                // false.
                m_ActivityOpen = true;
                m_HotPicName = DataIn.GetPerfixString();
                m_PictureName = DataIn.GetPerfixString();
                mTitle = DataIn.GetPerfixString();
                mContent = DataIn.GetPerfixString();

                // Items are appended to mListRewardElem without clearing it first.
                ushort ListCount = DataIn.GetUShort();

                for (ushort i = 0; i < ListCount; i++)
                {
                    RewardItemElem info = new RewardItemElem();
                    info.doDecode(DataIn);

                    mListRewardElem.Add(info);
                }
            }
        }

        public override bool CheckSelfActivityType()
        {
            return  m_ActivityType == (byte)EActivityType.ExchangeSeal;        

        }

        /// <summary>
        /// Empties the reward list but leaves the title, content and header fields as they are.
        /// </summary>
        public void ClearData()
        {
            mListRewardElem.Clear();
        }
    }

    #endregion  

    #region 充值消费返利数据结构

    /// <summary>
    /// Holds one recharge-and-spend rebate activity. GetAwardType reduces its tiers to a single
    /// AwardType.
    /// </summary>
    public class ExpenseAndRechargeDay : CActivityCommonInfo
    {
        public uint m_StartTime = 0;                       //活动开始时间
        public uint m_EndTime = 0;                         //活动结束时间
        public string m_strActivityName = string.Empty;         //活动标题
        public string m_strContent = string.Empty;             //活动奖励描述
        public List<ExpenseAndRechargeInfo> m_ListRewardElem = new List<ExpenseAndRechargeInfo>();  //返利信息
        public uint m_Recharge = 0;
        public uint m_Expense = 0;
        #region 公共接口

        /// <summary>
        /// Reads title, content, start time, end time, two uint totals, then the tier list, each
        /// tier through ExpenseAndRechargeInfo.doDecode.
        /// </summary>
        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);
            if (CheckSelfActivityType())
            {
                m_strActivityName = DataIn.GetPerfixString();
                m_strContent = DataIn.GetPerfixString();
                m_StartTime = DataIn.GetUInt();
                m_EndTime = DataIn.GetUInt();

                // Read right after the times and before the tier count, so these two uints belong
                // to the activity rather than to any tier.
                m_Recharge = DataIn.GetUInt();
                m_Expense = DataIn.GetUInt();

                ushort ListCount = DataIn.GetUShort();

                for (ushort i = 0; i < ListCount; i++)
                {
                    ExpenseAndRechargeInfo info = new ExpenseAndRechargeInfo();
                    info.doDecode(DataIn);

                    m_ListRewardElem.Add(info);
                }
                
            }
        }

        public override bool CheckSelfActivityType()
        {
            return (m_ActivityType == (byte)EActivityType.ExpenseAndRecharge);
        }

        /// <summary>
        /// Counts tiers by category, then picks one by priority: any tier with both thresholds set
        /// gives RechargeSpend, otherwise any recharge-only tier gives Recharge, otherwise any
        /// spend-only tier gives Spend, and otherwise None. For example, tiers (recharge 100, spend
        /// 0) and (0, 50) give recharge=1, spend=1, spendrecharge=0, so the result is Recharge. An
        /// empty list, or tiers with both values at zero, gives None.
        /// </summary>
        public AwardType GetAwardType()
        {
            int recharge = 0;
            int spend = 0;
            int spendrecharge = 0;
            for (int n = 0; n < m_ListRewardElem.Count; n++)
            {
                ExpenseAndRechargeInfo info = m_ListRewardElem[n];

                // The both-nonzero test must come first. Otherwise a tier like (100, 50) would
                // land in the recharge-only count.
                if (info.m_nRechargeValue != 0 && info.m_nSpendValue != 0)
                {
                    ++spendrecharge;
                }
                else if (info.m_nRechargeValue != 0)
                {
                    ++recharge;
                }
                else if (info.m_nSpendValue != 0)
                {
                    ++spend;
                }
            }

            // Only a nonzero count matters, not the size of the count. One mixed tier outranks any
            // number of single-type tiers.
            if (spendrecharge > 0)
            {
                return AwardType.RechargeSpend;
            }
            else if (recharge > 0)
            {
                return AwardType.Recharge;
            }
            else if (spend > 0)
            {
                return AwardType.Spend;
            }
            else
            {
                return AwardType.None;
            }
        }
        #endregion
    }

    /// <summary>
    /// One rebate tier of ExpenseAndRechargeDay. Its thresholds decide the tier's AwardType.
    /// </summary>
    public class ExpenseAndRechargeInfo
    {
        public int m_nIndex = 0;                                       //索引
        public uint m_nRechargeValue = 0;                                       //购买
        public uint m_nSpendValue = 0;                                       //消费
        public List<RewardItemElem> m_ListItem = new List<RewardItemElem>();     //返利道具
        public uint m_nMoney = 0;                                        //返利银币
        public uint m_nBindMCoin = 0;                                        //返利绑定货币

        public bool m_bAlreadyGet = false;                              //是否已经领取

        public ExpenseAndRechargeInfo()
        {

        }

        /// <summary>
        /// Wire order is index int, recharge uint, spend uint, money uint, bind-currency uint, the
        /// item list, then the claimed bool.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nIndex = DataIn.GetInt();
            m_nRechargeValue = DataIn.GetUInt();
            m_nSpendValue = DataIn.GetUInt();
            m_nMoney = DataIn.GetUInt();
            m_nBindMCoin = DataIn.GetUInt();

            // Cleared first, so re-decoding a reused tier does not keep its old items.
            m_ListItem.Clear();
            ushort nItemCount = DataIn.GetUShort();
            for (ushort j = 0; j < nItemCount; j++)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                m_ListItem.Add(item);
            }
            m_bAlreadyGet = DataIn.GetBool();
        }

        /// <summary>
        /// Uses the same rule as the day-level count, applied to one tier. Recharge 100 with spend
        /// 0 gives Recharge, 100 with 30 gives RechargeSpend, 0 with 30 gives Spend, and 0 with 0
        /// leaves None.
        /// </summary>
        public AwardType GetAwardType()
        {
            AwardType awardType = AwardType.None;
            if (m_nRechargeValue != 0)
            {
                if (m_nSpendValue == 0)
                {
                    awardType = AwardType.Recharge;
                }
                else
                {
                    awardType = AwardType.RechargeSpend;
                }
            }
            else if (m_nSpendValue != 0)
            {
                awardType = AwardType.Spend;
            }

            return awardType;
        }
    }

    #endregion

    #region 召回老用户回归有礼活动数据结构

    /// OldUserReturnInfo
    public class OldUserReturnInfo : CActivityCommonInfo
    {
        /// <summary>
        /// These fields have no initializers, so the strings and the reward object stay null until
        /// a type-matching decode or CreateTestData sets them.
        /// </summary>
        public string m_strActivityTitle;            //活动标题
        public string m_strActivityContent;          //活动内容
        public int m_nBeginTime;                         //活动开始时间
        public int m_nEndTime;                         //活动结束时间
        public RewardItemWithCurrency m_RewardItemWithCurrency;

        public OldUserReturnInfo()
        {
        }

        #region 公共接口

        /// <summary>
        /// Reads title, content, begin int, end int, then one RewardItemWithCurrency. A new reward
        /// object is created on every matching decode, replacing the previous one.
        /// </summary>
        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);

            if (CheckSelfActivityType())
            {
                m_strActivityTitle = DataIn.GetPerfixString();
                m_strActivityContent = DataIn.GetPerfixString();
                m_nBeginTime = DataIn.GetInt();
                m_nEndTime = DataIn.GetInt();

                m_RewardItemWithCurrency = new RewardItemWithCurrency();
                m_RewardItemWithCurrency.doDecode(DataIn);
            }
        }

        public override bool CheckSelfActivityType()
        {
            return (m_ActivityType == (byte)EActivityType.OldUserReturn);
        }
        #endregion

        #region 测试用函数
        /// <summary>
        /// Builds an instance without reading any buffer. The type is set to OldUserReturn, so
        /// CheckSelfActivityType returns true. The times stay 0 and m_RewardItemWithCurrency stays
        /// null.
        /// </summary>
        public static OldUserReturnInfo CreateTestData()
        {
            OldUserReturnInfo rInfo = new OldUserReturnInfo();

            #region 首页信息
            rInfo.m_hasRead = false;
            rInfo.m_ActivityType = (byte)EActivityType.OldUserReturn;
            rInfo.m_PictureName = string.Empty;
            rInfo.m_Weight = 0;
            rInfo.m_ActivityOpen = false;

            rInfo.m_IsHot = false;
            rInfo.m_HotPicName = string.Empty;
            #endregion

            #region 详细信息
            rInfo.m_strActivityTitle = "回归送好礼";
            rInfo.m_strActivityContent = string.Empty;
            #endregion


            return rInfo;
        }
        #endregion
    }
    #endregion

    #region 召回老用户分享有礼活动数据结构

    /// OldUserInviteShareInfo
    public class OldUserInviteShareInfo : CActivityCommonInfo
    {
        public string m_strActivityTitle;            //活动标题
        public string m_strActivityContent;          //活动内容
        public int m_nBeginTime;                         //活动开始时间
        public int m_nEndTime;                         //活动结束时间
        public int m_nHasInviteCount;                  //已经邀请的用户数量
        /// <summary>
        /// Stays null until a type-matching decode or CreateTestData assigns a new list.
        /// </summary>
        public List<OldUserInviteShareReward> m_listInviteShareReward;     //有多少档领取奖励

        public OldUserInviteShareInfo()
        {
        }

        #region 公共接口

        /// <summary>
        /// Reads title, content, begin, end and invite count as ints or strings, then a ushort
        /// count of reward tiers.
        /// </summary>
        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);

            if (CheckSelfActivityType())
            {
                m_strActivityTitle = DataIn.GetPerfixString();
                m_strActivityContent = DataIn.GetPerfixString();
                m_nBeginTime = DataIn.GetInt();
                m_nEndTime = DataIn.GetInt();
                m_nHasInviteCount = DataIn.GetInt();

                // A fresh list is assigned on each matching decode, so earlier tiers are dropped.
                // With a count of 0 the list is empty but not null.
                m_listInviteShareReward = new List<OldUserInviteShareReward>();
                OldUserInviteShareReward rewardInfo = null;
                ushort rewardCount = DataIn.GetUShort();
                for (int i = 0; i < rewardCount; ++i)
                {
                    rewardInfo = new OldUserInviteShareReward();
                    rewardInfo.doDecode(DataIn);
                    m_listInviteShareReward.Add(rewardInfo);
                }
            }
        }

        public override bool CheckSelfActivityType()
        {
            return (m_ActivityType == (byte)EActivityType.OldUserInviteShare);
        }
        #endregion

        #region 测试用函数
        /// <summary>
        /// Returns an open, unread instance with fixed title and content text, begin 0, end -1, and
        /// five reward tiers.
        /// </summary>
        public static OldUserInviteShareInfo CreateTestData()
        {
            OldUserInviteShareInfo rInfo = new OldUserInviteShareInfo();

            #region 首页信息
            rInfo.m_hasRead = false;
            rInfo.m_ActivityType = (byte)EActivityType.OldUserInviteShare;
            rInfo.m_PictureName = string.Empty;
            rInfo.m_Weight = 0;
            rInfo.m_ActivityOpen = true;

            rInfo.m_IsHot = false;
            rInfo.m_HotPicName = string.Empty;
            #endregion

            #region 详细信息
            rInfo.m_strActivityTitle = "真朋友 有礼共享";

            rInfo.m_strActivityContent = "活动期间，通过分享你的游戏成长历程，邀请朋友游戏。成功邀请后，即\n可获得邀请奖励，邀请的朋友越多，获得奖励越丰富哦！\n注：邀请奖励：\n1、成功邀请1个；奖励：邀请称号*7天\n2、成功邀请3个人；奖励：饰品B*7天\n2、成功邀请3个人；奖励：饰品B*7天\n2、成功邀请3个人；奖励：饰品B*7天\n2、成功邀请3个人；奖励：饰品B*7天\n";

            rInfo.m_nBeginTime = 0;
            // Stored as a signed int, so -1 stays -1 rather than wrapping.
            rInfo.m_nEndTime = -1;
            rInfo.m_listInviteShareReward = new List<OldUserInviteShareReward>();
            for (int i = 0; i < 5; ++i)
            {
                // The loop index becomes the tier's m_nReturnCount, so the five tiers need 0, 1,
                // 2, 3 and 4 returning users.
                OldUserInviteShareReward shareReward = OldUserInviteShareReward.CreateTestData((byte)i, 10);

                rInfo.m_listInviteShareReward.Add(shareReward);
            }
            #endregion
            return rInfo;
        }
        #endregion
    }

    /// OldUserInviteShareReward
    public class OldUserInviteShareReward
    {
        public int m_nReturnCount;                                      //要有多少个邀请回归的用户才能领取
        public RewardItemWithCurrency m_RewardItemWithCurrency;

        public OldUserInviteShareReward()
        {
        }

        /// <summary>
        /// Reads the required return count as an int, then a newly created RewardItemWithCurrency
        /// that decodes its own part of the buffer.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nReturnCount = DataIn.GetInt();

            m_RewardItemWithCurrency = new RewardItemWithCurrency();
            m_RewardItemWithCurrency.doDecode(DataIn);
        }

        #region 测试用函数
        /// <summary>
        /// The index byte is widened to int for m_nReturnCount. For example, index 3 gives a tier
        /// whose count is 3.
        /// </summary>
        public static OldUserInviteShareReward CreateTestData(byte index, uint count)
        {
            OldUserInviteShareReward rInfo = new OldUserInviteShareReward();
            rInfo.m_nReturnCount = index;

            RewardItemWithCurrency rItemWithCurency = new RewardItemWithCurrency();
            rItemWithCurency.CurrencyValue = 0;
            rItemWithCurency.m_listRewardItems = new List<RewardItemElem>();
            for (int i = 0; i < 5; ++i)
            {
                RewardItemElem ItemRwardElem = new RewardItemElem();
                ItemRwardElem.m_nItemID = 31954;
                ItemRwardElem.m_nCount = 10;
                ItemRwardElem.m_nMatune = -1;
            }

            return rInfo;
        }
        #endregion
    }
    #endregion

    #region 活跃奖励
    /// <summary>
    /// One activeness reward tier, used for both the daily and the weekly lists of
    /// GameMsg_S2C_GetActivenessDataRes.
    /// </summary>
    public class ActivenessRewardInfo
    {
        public ActivenessRewardInfo()
        {
            // Created here because doDecode only appends to this list and never creates or clears
            // it.
            RewardElemList = new List<RewardItemElem>();
        }

        public ushort Index { get; private set; }
        public uint MinActiveness { get; private set; }
        /// <summary>
        /// Read from the wire but, unlike the other decoded properties, publicly settable, so code
        /// outside this class can change it after decode.
        /// </summary>
        public bool Recived { get; set; }
        public bool m_IsWeekReward = false;

        /// <summary>
        /// doDecode never sets this flag. It stays false unless code outside this class sets it,
        /// even for entries read into the weekly list.
        /// </summary>
        public bool IsWeekReward
        {
            get { return m_IsWeekReward; }
            set { m_IsWeekReward = value; }
        }
        
        public List<RewardItemElem> RewardElemList { get; private set; }
        public uint Money { get; private set; }
        public uint BindMCoin { get; private set; }

        /// <summary>
        /// Wire order is index ushort, minimum activeness uint, claimed bool, the item list, then
        /// money and bind currency as uints.
        /// </summary>
        public void doDecode(NetReadBuffer dataIn)
        {
            this.Index = dataIn.GetUShort();
            this.MinActiveness = dataIn.GetUInt();
            this.Recived = dataIn.GetBool();

            ushort count = dataIn.GetUShort();
            for (ushort i = 0; i < count; i++)
            {
                RewardItemElem elem = new RewardItemElem();
                elem.doDecode(dataIn);
                this.RewardElemList.Add(elem);
            }
            this.Money = dataIn.GetUInt();
            this.BindMCoin = dataIn.GetUInt();
        }
    }
    #endregion

    #region 活跃项
    /// <summary>
    /// One activeness condition: its kind, threshold, current progress, points granted and a text
    /// detail.
    /// </summary>
    public class ActivenessItemInfo
    {
        public ActivenessItemInfo()
        {
            // Starts at None so an undecoded instance has a defined condition.
            Condition = EActivenessCondition.None;
        }

        public EActivenessCondition Condition { get; private set; }
        public uint MinValue { get; private set; }
        public uint CurrentValue { get; private set; }
        public uint ActivenessValue { get; private set; }
        public string Detail { get; private set; }

        public void doDecode(NetReadBuffer dataIn)
        {
            // The byte is cast without checking, so a value not defined in EActivenessCondition
            // still becomes an enum holding that number.
            this.Condition = (EActivenessCondition)dataIn.GetByte();
            this.MinValue = dataIn.GetUInt();
            this.CurrentValue = dataIn.GetUInt();
            this.ActivenessValue = dataIn.GetUInt();
            this.Detail = dataIn.GetPerfixString();
        }
    }
    #endregion

    #region 请求活跃度数据
    /// GameMsg_C2S_GetActivenessData
    public class GameMsg_C2S_GetActivenessData : GameMsgBase
    {
        public GameMsg_C2S_GetActivenessData()
            : base(GameMsgType.MSG_C2S_GetActivenessData)
        {
        }

        /// <summary>
        /// The request has no body. Returning true writes nothing after whatever the base adds.
        /// </summary>
        public override bool doEncode(NetWriteBuffer dataOut)
        {
            //无参数
            return true;
        }
    }
    #endregion

    #region 活跃度数据返回
    /// GameMsg_S2C_GetActivenessDataRes
    public class GameMsg_S2C_GetActivenessDataRes : GameMsgBase
    {
        /// <summary>
        /// Both lists are created here, and doDecode only appends to them.
        /// </summary>
        public GameMsg_S2C_GetActivenessDataRes()
            : base(GameMsgType.MSG_S2C_GetActivenessDataRes)
        {
            this.RewardList = new List<ActivenessRewardInfo>();
            this.WeekRewards = new List<ActivenessRewardInfo>();
        }

        public ushort DayActiveness { get; private set; }
        public List<ActivenessRewardInfo> RewardList { get; private set; }
        public List<ActivenessRewardInfo> WeekRewards { get; private set; }
        public int WeekActivenss { get; set; }

        /// <summary>
        /// Wire order is daily activeness ushort, daily tier count and tiers, weekly activeness
        /// int, then weekly tier count and tiers. Both lists use the same ActivenessRewardInfo
        /// layout.
        /// </summary>
        public override bool doDecode(NetReadBuffer dataIn)
        {
            this.DayActiveness = dataIn.GetUShort();
            ushort rewardCount = dataIn.GetUShort();
            for (ushort i = 0; i < rewardCount; ++i)
            {
                ActivenessRewardInfo rewardInfo = new ActivenessRewardInfo();
                rewardInfo.doDecode(dataIn);
                this.RewardList.Add(rewardInfo);
            }

            // rewardCount is reused for the second list after the weekly total is read.
            this.WeekActivenss = dataIn.GetInt();
            rewardCount = dataIn.GetUShort();
            for (ushort i = 0; i < rewardCount; ++i)
            {
                ActivenessRewardInfo rewardInfo = new ActivenessRewardInfo();
                rewardInfo.doDecode(dataIn);
                this.WeekRewards.Add(rewardInfo);
            }

            return true;
        }

        public static GameMsg_S2C_GetActivenessDataRes CreateMsg()
        {
            return new GameMsg_S2C_GetActivenessDataRes();
        }
    }
    #endregion

    #region 获取活跃度奖励
    /// GameMsg_C2S_GetActivenessReward
    public class GameMsg_C2S_GetActivenessReward : GameMsgBase
    {
        public GameMsg_C2S_GetActivenessReward()
            : base(GameMsgType.MSG_C2S_GetActivenessReward)
        {
        }

        /// <summary>
        /// The tier index the client wants to claim. It goes out together with IsWeekReward so the
        /// server can tell a daily tier from a weekly tier with the same index.
        /// </summary>
        public ushort Index { get; set; }

        public bool IsWeekReward { get; set; }

        /// <summary>
        /// Writes the index ushort, then the bool.
        /// </summary>
        public override bool doEncode(NetWriteBuffer dataOut)
        {
            dataOut.PutUShort(this.Index);
            dataOut.PutBool(IsWeekReward);
            return true;
        }
    }
    #endregion

    #region 获取活跃度奖励响应
    /// GameMsg_S2C_GetActivenessRewardRes
    public class GameMsg_S2C_GetActivenessRewardRes : GameMsgBase
    {
        public GameMsg_S2C_GetActivenessRewardRes()
            : base(GameMsgType.MSG_S2C_GetActivenessRewardRes)
        {
        }

        public string Error { get; private set; }
        public ushort Index { get; private set; }
        public bool Result { get; private set; }
        public bool IsWeekReward { get; private set; }

        /// <summary>
        /// Wire order is index, success bool, error text, week flag. Index and week flag let the
        /// client match this reply to the tier it asked for.
        /// </summary>
        public override bool doDecode(NetReadBuffer dataIn)
        {
            Index = dataIn.GetUShort();
            this.Result = dataIn.GetBool();
            this.Error = dataIn.GetPerfixString();
            IsWeekReward = dataIn.GetBool();
            return true;
        }

        public static GameMsg_S2C_GetActivenessRewardRes CreateMsg()
        {
            return new GameMsg_S2C_GetActivenessRewardRes();
        }
    }
    #endregion

    #region 从Server获取公告
    /// GameMsg_C2S_GetAnnouncement
    public class GameMsg_C2S_GetAnnouncement : GameMsgBase
    {
        /// <summary>
        /// Written as the only field of the request.
        /// </summary>
        public int m_AnnounceVersion = 0;

        public GameMsg_C2S_GetAnnouncement()
            : base(GameMsgType.MSG_C2S_GetAnnouncement)
        {
        }

        #region 收发包处理
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_AnnounceVersion);

            return true;
        }
        #endregion
    }
    #endregion

    #region 收到公告内容
    /// GameMsg_S2C_UpdateAnnouncement
    public class GameMsg_S2C_UpdateAnnouncement : GameMsgBase
    {
        public int m_AnnounceVersion = 0;
        public List<CAnnounceInfo> m_AnnounceList = new List<CAnnounceInfo>();

        public GameMsg_S2C_UpdateAnnouncement()
            : base(GameMsgType.MSG_S2C_UpdateAnnouncement)
        {
        }

        #region 公共接口

        /// <summary>
        /// Reads the version, clears the list, then reads a ushort count of announcements. Each
        /// announcement is ID, type byte, title, content, date string, read flag, style byte, an
        /// icon-name list, and a hyperlink type byte.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_AnnounceVersion = DataIn.GetInt();

            // The list is set at declaration, so this normally clears it, and a repeat decode
            // replaces earlier announcements.
            if (null != m_AnnounceList)
            {
                m_AnnounceList.Clear();
            }

            ushort AnnounceLen = DataIn.GetUShort();
            // i counts from 0, so with a count of 3 the announcements get m_nIndex values 1, 2 and
            // 3.
            for (int i = 0; i < AnnounceLen; i++)
            {
                CAnnounceInfo oneAnnounce = new CAnnounceInfo();
                // Its place in the list, from 1: the announcement tab asks for one by it, 0 for none.
                oneAnnounce.m_nIndex = (byte)(i + 1);
                oneAnnounce.m_nAnnounceID = DataIn.GetInt();
                oneAnnounce.m_nAnnounceType = DataIn.GetByte();
                oneAnnounce.m_strAnnounceTitle = DataIn.GetPerfixString();
                oneAnnounce.m_strAnnounceContent = DataIn.GetPerfixString();
                oneAnnounce.m_strDate = DataIn.GetPerfixString();
                oneAnnounce.m_hasRead = DataIn.GetBool();
                // The byte is cast to ActivityStyle without checking its range.
                oneAnnounce.m_ActivityStyle = (ActivityStyle)DataIn.GetByte();
               
                if (null != oneAnnounce.m_listIcon)
                {
                    oneAnnounce.m_listIcon.Clear();
                }
                // Icon names are read as prefixed strings, one after another. A count of 0 adds
                // none.
                ushort lenIconList = DataIn.GetUShort();
                for (ushort k = 0; k < lenIconList; ++k)
                {
                    string str = DataIn.GetPerfixString();
                    oneAnnounce.m_listIcon.Add(str);
                }

                // Read after the icon list, so the icon count must be exact for this byte to be
                // the right one.
                oneAnnounce.m_nHyperlinkType = DataIn.GetByte();

                m_AnnounceList.Add(oneAnnounce);
            }

            return true;
        }
        #endregion

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateAnnouncement();
        }
    }
    #endregion

    #region 收到公告已完全准备好的消息
    /// GameMsg_S2C_AnnoucementUpdated
    public class GameMsg_S2C_AnnoucementUpdated : GameMsgBase
    {
        public GameMsg_S2C_AnnoucementUpdated()
            : base(GameMsgType.MSG_S2C_AnnoucementUpdated)
        {
        }

        #region 公共接口

        /// <summary>
        /// Consumes no payload. The message type alone carries the meaning.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {           
            return true;
        }
        #endregion

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AnnoucementUpdated();
        }
    }
    #endregion

    #region 阅读公告
    /// GameMsg_C2S_ReadAnnouncement
    public class GameMsg_C2S_ReadAnnouncement : GameMsgBase
    {
        /// <summary>
        /// Written as one int and nothing else.
        /// </summary>
        public int m_nID = 0;

        public GameMsg_C2S_ReadAnnouncement()
            : base(GameMsgType.MSG_C2S_ReadAnnouncement)
        {
        }

        #region 收发包处理
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_nID);

            return true;
        }
        #endregion
    }
    #endregion

    #region 兑换码奖励

    /// GameMsg_C2S_ItemAward
    public class GameMsg_C2S_ItemAward : GameMsgBase
    {
        public string m_strAwardCode = string.Empty;

        public GameMsg_C2S_ItemAward()
            : base(GameMsgType.MSG_C2S_ItemAward)
        {
        }

        #region 收发包处理
        /// <summary>
        /// The code string is the entire request body.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_strAwardCode);

            return true;
        }
        #endregion
    }

    /// GameMsg_S2C_ItemAwardSuc
    public class GameMsg_S2C_ItemAwardSuc : GameMsgBase
    {
        public int m_nItemID = 0;
        public int m_nItemCount = 0;
        public int m_nMoney = 0;
        public int m_nBindMoney = 0;

        public GameMsg_S2C_ItemAwardSuc()
            : base(GameMsgType.MSG_S2C_ItemAwardSuc)
        {
        }

        #region 公共接口
        /// <summary>
        /// Four ints in fixed order: item ID, item count, money, bind money.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nItemID = DataIn.GetInt();
            m_nItemCount = DataIn.GetInt();
            m_nMoney = DataIn.GetInt();
            m_nBindMoney = DataIn.GetInt();

            return true;
        }
        #endregion

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ItemAwardSuc();
        }
    }

    /// GameMsg_S2C_ItemAwardFail
    public class GameMsg_S2C_ItemAwardFail : GameMsgBase
    {
        public string m_strError = string.Empty;

        public GameMsg_S2C_ItemAwardFail()
            : base(GameMsgType.MSG_S2C_ItemAwardFail)
        {
        }

        #region 公共接口
        /// <summary>
        /// The body is a single prefixed string.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();

            return true;
        }
        #endregion

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ItemAwardFail();
        }
    }
    #endregion

    #region 在线定时奖励
    /// GameMsg_S2C_InTimeOnlineReward
    public class GameMsg_S2C_InTimeOnlineReward : GameMsgBase
    {
        public byte m_nRewardHour = 0;           //奖励小时
        public byte m_nRewardMinute = 0;         //奖励分钟
        public int m_nRewardMoney = 0;           //奖励银币
        public List<RewardItemElem> m_RewardItemList = new List<RewardItemElem>();   //奖励道具列表

        public GameMsg_S2C_InTimeOnlineReward()
            : base(GameMsgType.MSG_S2C_InTimeOnlineReward)
        {
        }

        #region 公共接口
        /// <summary>
        /// Reads hour and minute bytes, the money int, then a ushort count of RewardItemElem
        /// entries appended to the list.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRewardHour = DataIn.GetByte();
            m_nRewardMinute = DataIn.GetByte();
            m_nRewardMoney = DataIn.GetInt();

            ushort nCount = DataIn.GetUShort();
            for (ushort i = 0; i < nCount; i++)
            {
                RewardItemElem itemElem = new RewardItemElem();
                itemElem.doDecode(DataIn);
                m_RewardItemList.Add(itemElem);
            }

            return true;
        }
        #endregion

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_InTimeOnlineReward();
        }
    }
    #endregion

    #region 活动状态同步
    public class GameMsg_S2C_UpdateExtraExpActivityState : GameMsgBase
    {
        public int m_nActivityID;                            //活动ID
        public bool m_bOpening;                              //开启/关闭
        public byte m_nStartHour;                            //开启小时
        public byte m_nStartMinute;                          //开启分钟
        public byte m_nStopHour;                             //关闭小时
        public byte m_nStopMinute;                           //关闭分钟
        public ushort m_nRewardExpRate;                      //奖励经验比例  如80，等于8折

        public GameMsg_S2C_UpdateExtraExpActivityState()
            : base(GameMsgType.MSG_S2C_UpdateExtraExpActivityState)
        {
        }


        /// <summary>
        /// Wire order is ID int, open bool, four time bytes (start hour, start minute, stop hour,
        /// stop minute), then the rate ushort.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nActivityID = DataIn.GetInt();
            m_bOpening = DataIn.GetBool();
            m_nStartHour = DataIn.GetByte();
            m_nStartMinute = DataIn.GetByte();
            m_nStopHour = DataIn.GetByte();
            m_nStopMinute = DataIn.GetByte();
            m_nRewardExpRate = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateExtraExpActivityState();
        }
    }
    #endregion

    #region 在线累积时间奖励
    // 在线累积奖励信息
    public class OnLineRewardInfo
    {
        public ushort m_nIndex = 0;                                //当前信息表项索引，从1开始，为0表示已完成所有表项的奖励
        public uint m_nRemainTime = 0;                             //到达下条信息时还需多久(秒)
        public OnLineRewardInfo()
        {

        }

        /// <summary>
        /// Reads the ushort index, then the uint remaining seconds. This is the shared layout
        /// embedded in the two online-reward messages below.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nIndex = DataIn.GetUShort();
            m_nRemainTime = DataIn.GetUInt();
        }
    }

    //申请领取在线奖励
    public class GameMsg_C2S_GetOnlineReward : GameMsgBase
    {
        public GameMsg_C2S_GetOnlineReward()
            : base(GameMsgType.MSG_C2S_GetOnlineReward)
        {
        }

        /// <summary>
        /// Sends no body.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    // 领取奖励成功
    public class GameMsg_S2C_GetOnlineRewardSuc : GameMsgBase
    {
        public ushort m_CurIndex = 0;                       //领取成功的表项索引，用于领取表项的对应判断
        public OnLineRewardInfo m_NextInfo = new OnLineRewardInfo();

        public GameMsg_S2C_GetOnlineRewardSuc()
            : base(GameMsgType.MSG_S2C_GetOnlineRewardSuc)
        {
        }


        /// <summary>
        /// The claimed tier index comes first, followed by the next tier's info in the
        /// OnLineRewardInfo layout.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_CurIndex = DataIn.GetUShort();
            m_NextInfo.doDecode(DataIn);

            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetOnlineRewardSuc();

        }
    }

    // 领取奖励失败
    public class GameMsg_S2C_GetOnlineRewardFail : GameMsgBase
    {
        public string m_strErr = string.Empty;
        public GameMsg_S2C_GetOnlineRewardFail()
            : base(GameMsgType.MSG_S2C_GetOnlineRewardFail)
        {
        }

        /// <summary>
        /// The body is only the error string.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strErr = DataIn.GetPerfixString();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetOnlineRewardFail();
        }
    }

    //领取臻彩会员奖励--一张
    public class GameMsg_C2S_GetProprietaryReward : GameMsgBase
    {
        public GameMsg_C2S_GetProprietaryReward()
            : base(GameMsgType.MSG_C2S_GetProprietaryReward)
        {
        }

        /// <summary>
        /// Sends no body.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_GetProprietaryReward();
        }
    }

    //领取臻彩会员奖励结果
    public class GameMsg_S2C_GetProprietaryRewardResult : GameMsgBase
    {
        public string strError = string.Empty;
        public GameMsg_S2C_GetProprietaryRewardResult()
            : base(GameMsgType.MSG_S2C_GetProprietaryRewardResult)
        {
        }

        /// <summary>
        /// The body is only the error string.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            strError = DataIn.GetPerfixString();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetProprietaryRewardResult();
        }
    }

    //  有新(未获得奖励的)累积奖励信息时, Client主动请求或上线时都会发自服务器
    public class GameMsg_S2C_UpdateOnlineRewardInfo : GameMsgBase
    {
        public OnLineRewardInfo m_NewInfo = new OnLineRewardInfo();

        public GameMsg_S2C_UpdateOnlineRewardInfo()
            : base(GameMsgType.MSG_S2C_UpdateOnlineRewardInfo)
        {
        }

        /// <summary>
        /// The whole body is one OnLineRewardInfo, decoded into the instance created at
        /// construction.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_NewInfo.doDecode(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateOnlineRewardInfo();
        }
    }

    #endregion
}
