/*
 * Defines the network messages for several reward activities: the inviter panel and its rewards,
 * new-player and fresher rewards, VIP extra rewards, the cumulative-spend and buy-item medal
 * activities, the daily recharge and spend gift, return sharing, and activity weights.
 * Client-to-server classes override doEncode to write their fields into a NetWriteBuffer.
 * Server-to-client classes override doDecode to read fields in a fixed order, and each class that
 * has one exposes a static CreateMsg that returns an empty instance to be filled. Nested data
 * classes decode their own bytes partway through a parent's read, so every read order must match
 * the byte layout exactly. The two activity data classes run the CActivityCommonInfo decode first
 * and read their own fields only when the activity type matches.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Activity
{
    //C2S_GetInvitationInviterInfo，邀请大礼——邀请人面板
    public class GameMsg_C2S_GetInvitationInviterInfo : GameMsgBase
    {
        public GameMsg_C2S_GetInvitationInviterInfo()
            : base(GameMsgType.MSG_C2S_GetInvitationInviterInfo)
        {
        }

        /// <summary>
        /// Writes no bytes, so the message type set in the constructor is the whole request.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

     //绑定后邀请奖励之——邀请人信息
    public class GameMsg_S2C_GetInvitationInviterInfoSuc : GameMsgBase
    {
        public string m_strInvitationCode = string.Empty;
        public int m_nCumulation;     //累计人数
        public string m_strInviteRule = string.Empty;   //邀请描述
        public List<BindInvCodeRewardInfo> m_AccumulateRewardList = new List<BindInvCodeRewardInfo>();  //奖励描述
        public string m_AniName = string.Empty;   //模型动作名(动作2)

        public GameMsg_S2C_GetInvitationInviterInfoSuc()
            : base(GameMsgType.MSG_S2C_GetInvitationInviterInfoSuc)
        {
            m_AccumulateRewardList.Clear();
        }

        /// <summary>
        /// Reads in strict wire order: the code string, the cumulative int, the rule string, a
        /// ushort-counted reward list, then the animation name. Reordering or skipping any read
        /// shifts every value after it.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strInvitationCode = DataIn.GetPerfixString();
            m_nCumulation = DataIn.GetInt();
            m_strInviteRule = DataIn.GetPerfixString();
            // Clearing before refilling means a reused instance holds only this decode's rewards
            // and not leftovers from an earlier one.
            m_AccumulateRewardList.Clear();
            // The count is unsigned 16-bit, so there are at most 65535 entries. A count of zero
            // leaves the list empty, and reading goes straight on to the animation name.
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                BindInvCodeRewardInfo info = new BindInvCodeRewardInfo();
                // Each element consumes its own bytes from the shared buffer, so the whole list
                // has to be read before m_AniName.
                info.doDecode(DataIn);
                m_AccumulateRewardList.Add(info);
            }

            m_AniName = DataIn.GetPerfixString();

            return true;
        }

        /// <summary>
        /// Returns a new empty instance for doDecode to fill.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetInvitationInviterInfoSuc();
        }
    }

    //邀请奖励之——邀请人信息错误
    public class GameMsg_S2C_GetInvitationInviterInfoFail : GameMsgBase
    {
        public string m_strError = string.Empty;
        public GameMsg_S2C_GetInvitationInviterInfoFail()
            : base(GameMsgType.MSG_S2C_GetInvitationInviterInfoFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetInvitationInviterInfoFail();
        }
    }

    //邀请奖励之——请求领取奖励
    public class GameMsg_C2S_GetInvitationInviterReward : GameMsgBase
    {
        public byte m_nType;     //奖励类型(1=累计人数奖励;2=累计充值奖励)
        public byte m_nLevel;   //奖励档次

        public GameMsg_C2S_GetInvitationInviterReward()
            : base(GameMsgType.MSG_C2S_GetInvitationInviterReward)
        {
        }

        /// <summary>
        /// Encodes exactly two bytes, the reward type first and then the tier.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nType);
            DataOut.PutByte(m_nLevel);
            return true;
        }
    }

    //邀请奖励之——领取奖励成功
    public class GameMsg_S2C_GetInvitationInviterRewardSuc : GameMsgBase
    {
        public byte m_nType;   //奖励类型(1=累计人数奖励;2=累计充值奖励)
        public byte m_nLevel;  //奖励档次
        public int m_Cmulation; //累计开启奖励阶段，用作判断红点清除

        public GameMsg_S2C_GetInvitationInviterRewardSuc()
            : base(GameMsgType.MSG_S2C_GetInvitationInviterRewardSuc)
        {
        }

        /// <summary>
        /// Reads the type byte, the tier byte, then a 4-byte int. The int is declared as the
        /// cumulative opened stage.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nType = DataIn.GetByte();
            m_nLevel = DataIn.GetByte();
            m_Cmulation = DataIn.GetInt();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetInvitationInviterRewardSuc();
        }
    }

    //邀请奖励之——领取奖励失败
    public class GameMsg_S2C_GetInvitationInviterRewardFail : GameMsgBase
    {
        public string m_strError = string.Empty;
        public GameMsg_S2C_GetInvitationInviterRewardFail()
            : base(GameMsgType.MSG_S2C_GetInvitationInviterRewardFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetInvitationInviterRewardFail();
        }
    }

    //邀请奖励之——领取奖励
    public class GameMsg_C2S_GetFresherReward : GameMsgBase
    {
        public byte m_nID;     //领取id
        public GameMsg_C2S_GetFresherReward()
            : base(GameMsgType.MSG_C2S_GetFresherReward)
        {
        }

        /// <summary>
        /// Sends a single byte identifying the reward to claim.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nID);
            return true;
        }
    }

    //邀请奖励之——领取奖励成功
    public class GameMsg_S2C_GetFresherRewardSuc : GameMsgBase
    {
        public byte m_nID;     //领取id
        public GameMsg_S2C_GetFresherRewardSuc()
            : base(GameMsgType.MSG_S2C_GetFresherRewardSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nID = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetFresherRewardSuc();
        }
    }

    //邀请奖励之——领取奖励失败
    public class GameMsg_S2C_GetFresherRewardFail : GameMsgBase
    {
        public string m_strError = string.Empty;
        public GameMsg_S2C_GetFresherRewardFail()
            : base(GameMsgType.MSG_S2C_GetFresherRewardFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetFresherRewardFail();
        }
    }

    //邀请奖励之——补领奖励
    public class GameMsg_S2C_GetFresherAllSignReward : GameMsgBase
    {
        public GameMsg_S2C_GetFresherAllSignReward()
            : base(GameMsgType.MSG_S2C_GetFresherAllSignReward)
        {
        }

        /// <summary>
        /// Reads no body, so only the arrival of this message type carries information.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetFresherAllSignReward();
        }
    }


    //新玩家福利——同步数据
    public class GameMsg_S2C_SyncRecompenstateData : GameMsgBase
    {
        public GameMsg_S2C_SyncRecompenstateData()
            : base(GameMsgType.MSG_S2C_SyncRecompenstateData)
        {
        }

        /// <summary>
        /// Consumes no bytes from the buffer for this message type.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncRecompenstateData();
        }
    }

    //新玩家福利——请求领取新玩家福利
    public class GameMsg_C2S_GetRecompenstate : GameMsgBase
    {
        public GameMsg_C2S_GetRecompenstate()
            : base(GameMsgType.MSG_C2S_GetRecompenstate)
        {
        }

        /// <summary>
        /// Sends no payload beyond the message type.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    //新玩家福利——请求领取新玩家福利成功
    public class GameMsg_S2C_GetRecompenstateSuc : GameMsgBase
    {
        public string m_strTitle = string.Empty;
        public string m_strContent = string.Empty;
        public List<RewardItemElem> mListReward = new List<RewardItemElem>();
        public int m_nMoney;

        public GameMsg_S2C_GetRecompenstateSuc()
            : base(GameMsgType.MSG_S2C_GetRecompenstateSuc)
        {
        }

        /// <summary>
        /// The money int is read before the reward list, even though the field is declared after
        /// it. Wire order follows these reads, not the declaration order.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strTitle = DataIn.GetPerfixString();
            m_strContent = DataIn.GetPerfixString();
            m_nMoney = DataIn.GetInt();

            ushort ListCount = DataIn.GetUShort();
            // Appends to mListReward without clearing it first. An instance from CreateMsg starts
            // with an empty list.
            for (int i = 0; i < ListCount; ++i)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                mListReward.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetRecompenstateSuc();
        }
    }

    //新玩家福利——请求领取新玩家福利失败
    public class GameMsg_S2C_GetRecompenstateFail : GameMsgBase
    {
        public string m_strError = string.Empty;
        public GameMsg_S2C_GetRecompenstateFail()
            : base(GameMsgType.MSG_S2C_GetRecompenstateFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetRecompenstateFail();
        }
    }

    public class GameMsg_C2S_RequestVipExtraReward : GameMsgBase
    {
        public byte m_nVipRewardType;
        public GameMsg_C2S_RequestVipExtraReward()
            : base(GameMsgType.MSG_C2S_RequestVipExtraReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // Sends one byte selecting which VIP reward is requested.
            DataOut.PutByte(m_nVipRewardType);
            return true;
        }
    }

    public class GameMsg_S2C_RequestVipExtraRewardRes : GameMsgBase
    {
        public byte m_nErrorType;   //0:领取成功 >0:失败
        public byte m_nVipRewardType;
        public List<RewardItemAndMoney> m_ListStudioReward = new List<RewardItemAndMoney>();

        public GameMsg_S2C_RequestVipExtraRewardRes()
            : base(GameMsgType.MSG_S2C_RequestVipExtraRewardRes)
        {
        }
        /// <summary>
        /// The reward list is read whatever m_nErrorType holds, so a ushort count always follows
        /// the two leading bytes. On failure that count may simply be zero.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            m_nVipRewardType = DataIn.GetByte();

            ushort nRewardCount = DataIn.GetUShort();

            for (int i = 0; i < nRewardCount; ++i)
            {
                RewardItemAndMoney reward = new RewardItemAndMoney();
                reward.doDecode(DataIn);
                m_ListStudioReward.Add(reward);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestVipExtraRewardRes();
        }
    }

    /// <summary>
    /// One stage of a cumulative-spend medal reward. It is decoded only from inside
    /// CumulativeSpendForMedalActivityData.
    /// </summary>
    public class CumulativeSpendForMedalRewardData
    {
        public byte m_nLevel = 0;            //阶段
        public int m_nRequiredNum = 0;       //所需数量
        public List<int> m_listReward = new List<int>();               //奖励物品，可能会超过两个
        public bool m_bHasReceived = false;  //该阶段已领取(只判断第一个奖励物品)

        public CumulativeSpendForMedalRewardData()
        {
        }

        /// <summary>
        /// Layout: level byte, required-amount int, ushort count, that many int item template IDs,
        /// then the received flag. For example, a count of 3 consumes 12 bytes of IDs before the
        /// bool.
        /// </summary>
        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nLevel = DataIn.GetByte();
            m_nRequiredNum = DataIn.GetInt();
            ushort nRewardCount = DataIn.GetUShort();
            for (int i = 0; i < nRewardCount; ++i)
            {
                int nItemTemplate = DataIn.GetInt();
                m_listReward.Add(nItemTemplate);
            }
            m_bHasReceived = DataIn.GetBool();
            return true;
        }
    }

    public class CumulativeSpendForMedalActivityData : CActivityCommonInfo
    {
        public uint m_nOpenTime = 0;     //开启时间
        public uint m_nCloseTime = 0;    //结束时间
        public string m_strTitle = string.Empty;      //活动标题
        public string m_strContent = string.Empty;    //活动内容
        public byte m_nCumulativeType = 0;      //计算类型 0:累计消费、1:累计充值
        public int m_nCumulativeAmount = 0;     //消费积累数量(金额)
        public List<CumulativeSpendForMedalRewardData> m_listReward = new List<CumulativeSpendForMedalRewardData>();

        public CumulativeSpendForMedalActivityData() : base()
        {
        }

        /// <summary>
        /// The base fields are decoded first. The fields below are read only when
        /// CheckSelfActivityType matches; otherwise the buffer is left just after the base fields
        /// and this object keeps its defaults.
        /// </summary>
        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);
            if (CheckSelfActivityType())
            {
                m_nOpenTime = DataIn.GetUInt();
                m_nCloseTime = DataIn.GetUInt();
                m_strTitle = DataIn.GetPerfixString();
                m_strContent = DataIn.GetPerfixString();
                m_nCumulativeType = DataIn.GetByte();
                m_nCumulativeAmount = DataIn.GetInt();    //已正确转换为元

                //奖励列表
                ushort nCount = DataIn.GetUShort();
                // Each stage decodes its own variable-length reward IDs, so the stages must be
                // read one after another in order.
                for (int i = 0; i < nCount; ++i)
                {
                    CumulativeSpendForMedalRewardData pRewardData = new CumulativeSpendForMedalRewardData();
                    pRewardData.doDecode(DataIn);   //已正确转换为元
                    m_listReward.Add(pRewardData);
                }
            }
        }

        /// <summary>
        /// True only when the decoded m_ActivityType equals the cumulative-spend-medal enum value
        /// cast to byte.
        /// </summary>
        public override bool CheckSelfActivityType()
        {
            return m_ActivityType == (byte)CActivityCommonInfo.ACTIVITY_TYPE.TYPE_CUMULATIVE_SPEND_MEDAL;
        }
    }

    /// <summary>
    /// 物品达成数量勋章活动
    /// </summary>
    public class BuyItemGotMedalRewardData
    {
        public byte m_nLevel = 0;              //阶段(1-3)
        public uint m_nItemType = 0;           //达成物品数量:物品类型
        public ushort m_nItemCount = 0;        //达成物品数量
        public ushort m_nCurrentCount = 0;     //当前拥有数量
        public List<int> m_listReward = new List<int>();                 //奖励物品
        public bool m_bHasReceived = false;    //该阶段已领取

        public BuyItemGotMedalRewardData()
        {
        }

        /// <summary>
        /// Layout: level byte, item type uint, target count ushort, current count ushort, ushort
        /// reward count, that many int IDs, then the received bool.
        /// </summary>
        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nLevel = DataIn.GetByte();
            m_nItemType = DataIn.GetUInt();
            m_nItemCount = DataIn.GetUShort();
            m_nCurrentCount = DataIn.GetUShort();
            ushort nRewardCount = DataIn.GetUShort();
            for (int i = 0; i < nRewardCount; ++i)
            {
                int nItemTemplate = DataIn.GetInt();
                m_listReward.Add(nItemTemplate);
            }
            m_bHasReceived = DataIn.GetBool();
            return true;
        }
    }

    public class BuyItemGotMedalActivityData : CActivityCommonInfo
    {
        public uint m_nOpenTime = 0;     //开启时间
        public uint m_nCloseTime = 0;    //结束时间
        /// <summary>
        /// There is no initializer, so this stays null unless a matching-type decode assigns it.
        /// </summary>
        public string m_strTitle;      //活动标题
        public string m_strContent;    //活动内容
        public List<BuyItemGotMedalRewardData> m_listReward = new List<BuyItemGotMedalRewardData>();

        public BuyItemGotMedalActivityData() : base()
        {
        }

        /// <summary>
        /// Same gated pattern as the cumulative-spend activity, but there is no cumulative type or
        /// amount between the content string and the reward list.
        /// </summary>
        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);
            if (CheckSelfActivityType())
            {
                m_nOpenTime = DataIn.GetUInt();
                m_nCloseTime = DataIn.GetUInt();
                m_strTitle = DataIn.GetPerfixString();
                m_strContent = DataIn.GetPerfixString();

                //奖励列表
                ushort nCount = DataIn.GetUShort();
                for (int i = 0; i < nCount; ++i)
                {
                    BuyItemGotMedalRewardData pRewardData = new BuyItemGotMedalRewardData();
                    pRewardData.doDecode(DataIn);
                    m_listReward.Add(pRewardData);
                }
            }
        }

        public override bool CheckSelfActivityType()
        {
            // Matches only the buy-item-medal activity type.
            return m_ActivityType == (byte)CActivityCommonInfo.ACTIVITY_TYPE.TYPE_BUY_ITEM_GOT_MEDAL;
        }
    }

    /// <summary>
    /// 请求领取物品达成数量勋章活动奖励
    /// </summary>
    public class GameMsg_C2S_RequestBuyItemGotMedalReward : GameMsgBase
    {
        public byte m_nIndex;

        public GameMsg_C2S_RequestBuyItemGotMedalReward()
            : base(GameMsgType.MSG_C2S_RequestBuyItemGotMedalReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // Sends one byte, so only indexes 0 to 255 can be encoded.
            DataOut.PutByte(m_nIndex);
            return true;
        }
    }

    /// <summary>
    /// 请求领取物品达成数量勋章活动奖励成功
    /// </summary>
    public class GameMsg_S2C_RequestBuyItemGotMedalRewardSuc : GameMsgBase
    {
        public byte m_nIndex;

        public GameMsg_S2C_RequestBuyItemGotMedalRewardSuc()
		: base(GameMsgType.MSG_S2C_RequestBuyItemGotMedalRewardSuc)
        {
        }
        
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nIndex = DataIn.GetByte();
            return true;
        }   

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestBuyItemGotMedalRewardSuc();
        }
    }

    /// <summary>
    /// 请求领取物品达成数量勋章活动奖励失败
    /// </summary>
    public class GameMsg_S2C_RequestBuyItemGotMedalRewardFail : GameMsgBase
    {
        public string m_strError;
        public GameMsg_S2C_RequestBuyItemGotMedalRewardFail()
		: base(GameMsgType.MSG_S2C_RequestBuyItemGotMedalRewardFail)
        {
        }
        
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }   

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestBuyItemGotMedalRewardFail();
        }
    }

    /// <summary>
    /// 更新物品达成数量勋章活动当前拥有数量
    /// </summary>
    public class GameMsg_S2C_UpdateBuyItemGotMedalCurrentCount : GameMsgBase
    {
        public byte m_nIndex;
        public ushort m_nCurrentCount;
        public GameMsg_S2C_UpdateBuyItemGotMedalCurrentCount()
		: base(GameMsgType.MSG_S2C_UpdateBuyItemGotMedalCurrentCount)
        {
        }
        
        /// <summary>
        /// Reads the index byte, then the current count as an unsigned 16-bit value.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nIndex = DataIn.GetByte();
            m_nCurrentCount = DataIn.GetUShort();
            return true;
        }   

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateBuyItemGotMedalCurrentCount();
        }
    }


    /// <summary>
    /// C2S领取每日消费累计充值礼包
    /// </summary>
    public class GameMsg_C2S_RequestGetDailyRechargeSpendReward : GameMsgBase
    {
        /// <summary>
        /// Encoded as a 4-byte int, unlike the single-byte indexes used by the medal requests.
        /// </summary>
        public int m_nIndex;

        public GameMsg_C2S_RequestGetDailyRechargeSpendReward()
            : base(GameMsgType.MSG_C2S_GetDailyRechargeSpendReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_nIndex);
            return true;
        }
    }

    ///C2S领取每日消费累计充值礼包--返回数据
    public class GameMsg_S2C_GetDailyRechargeSpendRewardResult : GameMsgBase
    {
        public int m_nIndex;
        public int m_nError; //错误值 0 表示无错误，1 表示领取失败，2 领取玩家等级不足，3 玩家没有物品空间，4 今日充值额不足， 5 今日消费额不足

        public GameMsg_S2C_GetDailyRechargeSpendRewardResult()
            : base(GameMsgType.MSG_S2C_GetDailyRechargeSpendRewardResult)
        {
        }

        /// <summary>
        /// Reads the index and then the error code, each as a 4-byte int. The error meanings are
        /// listed on m_nError.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nIndex = DataIn.GetInt();
            m_nError = DataIn.GetInt();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetDailyRechargeSpendRewardResult();
        }
    }

    ///S2C 每日充值消费累计同步
    public class GameMsg_S2C_SynDailyRechargeSpendRewardState : GameMsgBase
    {
        public bool m_bCanHave;

        public GameMsg_S2C_SynDailyRechargeSpendRewardState()
            : base(GameMsgType.MSG_S2C_SynDailyRechargeSpendRewardState)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // A single bool byte, with nothing else in the body.
            m_bCanHave = DataIn.GetBool();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SynDailyRechargeSpendRewardState();
        }
    }

    /// <summary>
    /// GameMsg_C2S_PlayerReturnShare C2S玩家回归分享
    /// </summary>
    public class GameMsg_C2S_PlayerReturnShare : GameMsgBase
    {
        public GameMsg_C2S_PlayerReturnShare()
            : base(GameMsgType.MSG_C2S_PlayerReturnShare)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // Sends no payload beyond the message type.
            return true;
        }
    }

    /// <summary>
    /// GameMsg_S2C_PlayerReturnShareResult S2C返回分享结果
    /// </summary>
    public class GameMsg_S2C_PlayerReturnShareResult : GameMsgBase
    {
        public byte m_nError;
        public GameMsg_S2C_PlayerReturnShareResult()
            : base(GameMsgType.MSG_S2C_PlayerReturnShareResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The wire value is a 4-byte int narrowed to a byte, so only its low 8 bits are kept.
            // For example, 3 stays 3, but 258 would become 2.
            m_nError = (byte)DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_PlayerReturnShareResult();
        }
    }

    /// <summary>
    /// GameMsg_S2C_ActivityWeight 活动权重配置
    /// </summary>
    public class GameMsg_S2C_ActivityWeightConfig : GameMsgBase
    {
        /// <summary>
        /// Keyed by the activity ID cast to ActivityType. The dictionary is created on the first
        /// decode rather than in the constructor.
        /// </summary>
        public Dictionary<ActivityType, ActivityWeight> m_activityWeightConfig;

        public GameMsg_S2C_ActivityWeightConfig() : base(GameMsgType.MSG_S2C_ActivityWeightConfig)
        {

        }

        /// <summary>
        /// Entries from an earlier decode into the same instance stay in the dictionary. A
        /// duplicate ID in the stream is still fully decoded, so the buffer stays aligned, but the
        /// first entry for that ID is kept and later ones are dropped.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (null == m_activityWeightConfig)
            {
                m_activityWeightConfig = new Dictionary<ActivityType, ActivityWeight>();
            }
            ushort nCount = DataIn.GetUShort();
            ActivityWeight pActivityWeight = null;
            for (int i = 0; i < nCount; ++i)
            {
                pActivityWeight = new ActivityWeight();
                pActivityWeight.doDecode(DataIn);
                // The int ID is cast straight to ActivityType and is not checked against the
                // enum's defined members.
                if (!m_activityWeightConfig.ContainsKey((ActivityType)pActivityWeight.m_activityID))
                {
                    m_activityWeightConfig.Add((ActivityType)pActivityWeight.m_activityID, pActivityWeight);
                }
            }
            return true;
        }
    }

    public class ActivityWeight
    {
        public int m_activityID;
        public int m_activityWeight;

        public ActivityWeight() { }

        /// <summary>
        /// Two 4-byte ints: the activity ID, then its weight.
        /// </summary>
        public bool doDecode(NetReadBuffer DataIn)
        {
            m_activityID = DataIn.GetInt();
            m_activityWeight = DataIn.GetInt();
            return true;
        }
    }
}
