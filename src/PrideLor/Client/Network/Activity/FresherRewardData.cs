using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// The fresher gift: whether it is open, the current day, the money a second claim costs, the
    /// intro text, a ushort count of day records, then the reward for signing every day.
    /// </summary>
    public class FresherRewardData
    {
        public bool m_bIsOpen;
        public byte m_CurrentDay;
        public uint m_nRecvAgainMoney;
        public string m_strContent = string.Empty;
        public List<FresherRewardInfo> mFresherRewardInfo = new List<FresherRewardInfo>();
        private FresherRewardInfo m_AllSignReward = new FresherRewardInfo();

        public void doDecode(NetReadBuffer DataIn)
        {
            m_bIsOpen = DataIn.GetBool();
            m_CurrentDay = DataIn.GetByte();
            m_nRecvAgainMoney = DataIn.GetUInt();
            m_strContent = DataIn.GetPerfixString();
            mFresherRewardInfo.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                FresherRewardInfo info = new FresherRewardInfo();
                info.doDecode(DataIn);
                mFresherRewardInfo.Add(info);
            }
            m_AllSignReward = new FresherRewardInfo();
            m_AllSignReward.doDecode(DataIn);
        }

        public byte GetCurDay()
        {
            return m_CurrentDay;
        }

        public List<FresherRewardInfo> GetFresherReward()
        {
            return mFresherRewardInfo;
        }

        public FresherRewardInfo GetAllSignReward()
        {
            return m_AllSignReward;
        }

        /// <summary>
        /// The record of that day, or null.
        /// </summary>
        public FresherRewardInfo GetFresherRewardByDay(byte day)
        {
            for (int i = 0; i < mFresherRewardInfo.Count; i++)
            {
                if (mFresherRewardInfo[i].m_nID == day)
                {
                    return mFresherRewardInfo[i];
                }
            }
            return null;
        }

        /// <summary>
        /// The state of that day's reward; InValid for a day with no record.
        /// </summary>
        public FresherRewardState GetStateById(byte day)
        {
            FresherRewardInfo info = GetFresherRewardByDay(day);
            return info == null ? FresherRewardState.InValid : info.m_bState;
        }

        public ushort UnReceivedFresherRewardCount()
        {
            ushort count = 0;
            for (int i = 0; i < mFresherRewardInfo.Count; i++)
            {
                if (mFresherRewardInfo[i].m_bState == FresherRewardState.UnReceived)
                {
                    count++;
                }
            }
            return count;
        }
    }
}
