/*
 * Carries the daily sign-in exchange. The client asks for sign-in info, checks in for a day or
 * claims an accumulated reward, and the server answers with the full calendar, a success carrying
 * the granted reward, or an error code. SigninParam and CheckInAccumulatedReward are nested
 * records that decode from the same buffer their parent message is reading. Each must consume
 * exactly its own bytes, or every field after it goes out of line.
 * GameMsg_S2C_GetCheckInInfoResult is the largest reader and gathers these records into its daily
 * and accumulated reward lists.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.SignIn
{
    public class SigninParam
    {
       public uint m_nDayId;
       public RewardItemElem m_Item;
       public uint m_nMoney;
       public uint m_nBindCoin;
       public uint m_nVipLevel;
       public uint m_nVipRate;
        public SigninState m_SigninState = SigninState.None;		//已签状态
        public SigninRewardType m_RewardType = SigninRewardType.None;		//补签状态

       /// <summary>
       /// Reads the day id, then a RewardItemElem decoded in place, then money, bind coin, VIP
       /// level and VIP rate as uints. A new m_Item is created on each call. The two state fields
       /// above are not read here and keep whatever value they already had.
       /// </summary>
       public void doDecode(NetReadBuffer DataIn)
       {
            m_nDayId = DataIn.GetUInt();
            m_Item = new RewardItemElem();
            m_Item.doDecode(DataIn);
            m_nMoney = DataIn.GetUInt();
            m_nBindCoin = DataIn.GetUInt();
            m_nVipLevel = DataIn.GetUInt();
            m_nVipRate = DataIn.GetUInt();
       }
    }

    public class GameMsg_C2S_GetCheckInfo : GameMsgBase
    {
        public GameMsg_C2S_GetCheckInfo()
            : base(GameMsgType.MSG_C2S_GetCheckInInfo)
        {
        }

        /// <summary>
        /// The info request has no body; the message type alone makes the request.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
    public class GameMsg_C2S_Check : GameMsgBase
    {
        public uint m_nDayId;

        public GameMsg_C2S_Check()
            :base(GameMsgType.MSG_C2S_Check)
        {
            m_nDayId = 0;
        }
        /// <summary>
        /// Sends only the day id, which stays 0 unless the caller sets it before encoding.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nDayId);
            return true;       
        }
    }

    public class GameMsg_S2C_GetCheckInInfoResult : GameMsgBase
    {
        public string m_strHelp;		//签到说明
        public uint m_nNowTime;			//当前时间
        public uint m_nDayID;
        public uint m_nCheckInTime;
        public ushort m_nDays;
        public List<SigninParam> m_DailyAwards = new List<SigninParam>();	//签到内容

        public int m_nRewardTurnToGet;
        public List<int> m_nRewardListToGet;
        public List<List<CheckInAccumulatedReward>> m_accumulatedRewardConfig;

        public GameMsg_S2C_GetCheckInInfoResult()
            : base(GameMsgType.MSG_S2C_GetCheckInInfoResult)
        { }
        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_GetCheckInInfoResult(); }

        /// <summary>
        /// Reads in a fixed order: help string, current time, day id, check-in time, reward turn, a
        /// ushort-counted list of ints, m_nDays SigninParam records, and then a ushort-counted list
        /// of groups. Each group carries its own ushort count of accumulated rewards.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            ushort OutListCount = 0;
            ushort InListCount = 0;

            m_strHelp = DataIn.GetPerfixString();
            m_nNowTime = DataIn.GetUInt();
            m_nDayID = DataIn.GetUInt();
            m_nCheckInTime = DataIn.GetUInt();

            m_nRewardTurnToGet = DataIn.GetInt();
            OutListCount = DataIn.GetUShort();
            // Reusing an instance clears the earlier list instead of appending to it; on the first
            // decode the list is null and gets created.
            if (m_nRewardListToGet == null)
            {
                m_nRewardListToGet = new List<int>();
            }
            else
            {
                m_nRewardListToGet.Clear();
            }
            for (int k = 0; k < OutListCount; k++)
            {
                m_nRewardListToGet.Add(DataIn.GetInt());
            }

            // m_nDays is both the stored field and the loop bound, so after decoding it equals
            // m_DailyAwards.Count.
            m_nDays = DataIn.GetUShort();
            m_DailyAwards.Clear();
            for (int i = 0; i < m_nDays; i++)
            {
                SigninParam param = new SigninParam();
                param.doDecode(DataIn);
                m_DailyAwards.Add(param);
            }

            if (m_accumulatedRewardConfig == null)
            {
                m_accumulatedRewardConfig = new List<List<CheckInAccumulatedReward>>();
            }
            else
            {
                m_accumulatedRewardConfig.Clear();
            }
            // OutListCount is reused here for the outer group count. For example, an outer count
            // of 2 with inner counts 3 and 0 yields two lists, the second of them empty.
            OutListCount = DataIn.GetUShort();
            InListCount = 0;
            List<CheckInAccumulatedReward> rewardList = null;
            CheckInAccumulatedReward rewardItem = null;
            for (int j = 0; j < OutListCount; j++)
            {
                InListCount = DataIn.GetUShort();
                // A fresh inner list for each outer entry keeps the groups separate, so they don't
                // share one list object.
                rewardList = new List<CheckInAccumulatedReward>();
                for (int k = 0; k < InListCount; k++)
                {
                    rewardItem = new CheckInAccumulatedReward();
                    rewardItem.doDecode(DataIn);
                    rewardList.Add(rewardItem);
                }
                m_accumulatedRewardConfig.Add(rewardList);
            }
            
            return true;
        }
    }

    public class GameMsg_S2C_CheckInSuc : GameMsgBase
    {
        public uint m_nDayId;
        public RewardItemElem m_Item;
        public uint m_nMoney;
        public uint m_nBindCoin;

        public GameMsg_S2C_CheckInSuc()
            : base(GameMsgType.MSG_S2C_CheckInSuc)
        { }

        /// <summary>
        /// Same leading layout as SigninParam (day id, reward element, money, bind coin) but
        /// without the VIP fields.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nDayId = DataIn.GetUInt();
            m_Item = new RewardItemElem();
            m_Item.doDecode(DataIn);
            m_nMoney = DataIn.GetUInt();
            m_nBindCoin = DataIn.GetUInt();
            return true;
        }
        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_CheckInSuc(); }
    }
    public class CheckInAccumulatedReward
    {
        public int m_nDayID;
        public RewardItemElem m_item;
        /// <summary>
        /// The day id is read as a signed int, followed by a reward element decoded into a new
        /// RewardItemElem.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nDayID = DataIn.GetInt();
            m_item = new RewardItemElem();
            m_item.doDecode(DataIn);
        }
    }

    public class GameMsg_S2C_CheckInFail : GameMsgBase
    {
        public uint m_ErrorId;

        public GameMsg_S2C_CheckInFail()
            : base(GameMsgType.MSG_S2C_CheckInFail)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorId = DataIn.GetUInt();
            return true;
        }
        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_CheckInFail(); }
    }
    public class GameMsg_S2C_GetCheckInVipReissue : GameMsgBase
    {
        public GameMsg_S2C_GetCheckInVipReissue()
             : base(GameMsgType.MSG_S2C_GetCheckInVipReissue)
        { }

        /// <summary>
        /// The message has no body, so its arrival alone is the whole content.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }
        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_GetCheckInVipReissue(); }
    }

    public class GameMSG_C2S_GetAccumulateReward : GameMsgBase
    {
        public int m_nTurn;
        public int m_nDayID;
        public GameMSG_C2S_GetAccumulateReward() :base(GameMsgType.MSG_C2S_GetAccumulateReward)
        { }

        public GameMSG_C2S_GetAccumulateReward(int turn, int dayID)
            : base(GameMsgType.MSG_C2S_GetAccumulateReward)
        {
            m_nTurn = turn;
            m_nDayID = dayID;
        }
        /// <summary>
        /// Writes the turn and then the day id as signed ints; the two-argument constructor fills
        /// both fields.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_nTurn);
            DataOut.PutInt(m_nDayID);
            return true;
        }
     }
    public class GameMSG_S2C_GetAccumulateRewardResult :GameMsgBase
    {
    public int m_nError;
    public GameMSG_S2C_GetAccumulateRewardResult() :base(GameMsgType.MSG_S2C_GetAccumulateRewardResult)
        { }
    /// <summary>
    /// The error value is read as a signed int.
    /// </summary>
    public override bool doDecode(NetReadBuffer DataIn)
    {
            m_nError = DataIn.GetInt();
        return true;
    }
    public static GameMsgBase CreateMsg() { return new GameMSG_S2C_GetAccumulateRewardResult(); }
}
}
