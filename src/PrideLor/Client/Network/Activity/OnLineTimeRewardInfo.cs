using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// The online time activity: the current entry (0 when all are done), the seconds left until
    /// it can be taken, and the entries. After the header: index, seconds, then a ushort count of
    /// entries.
    /// </summary>
    public class OnLineTimeRewardInfo : CActivityCommonInfo
    {
        public ushort m_CurIndex;
        public float m_CurTimeRemain;
        public List<OnLineTimeItem> m_OnLineTimeList = new List<OnLineTimeItem>();

        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);
            if (CheckSelfActivityType())
            {
                m_CurIndex = DataIn.GetUShort();
                m_CurTimeRemain = DataIn.GetUInt();
                m_OnLineTimeList.Clear();
                ushort count = DataIn.GetUShort();
                for (int i = 0; i < count; i++)
                {
                    OnLineTimeItem item = new OnLineTimeItem();
                    item.doDecode(DataIn);
                    m_OnLineTimeList.Add(item);
                }
            }
        }

        public override bool CheckSelfActivityType()
        {
            return m_ActivityType == (byte)ActivityType.Activity_OnLineTime;
        }

        /// <summary>
        /// The current entry can be taken once its waiting time has run out.
        /// </summary>
        public bool CanGetReward()
        {
            return m_CurTimeRemain <= 0f;
        }
    }
}
