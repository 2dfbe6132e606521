using System.Collections.Generic;

namespace PrideLor.Client.Network.Medal
{
    /// <summary>
    /// A medal still to be got: the medal it gives, its condition, the items the condition names,
    /// and the progress towards it.
    /// </summary>
    public class MedalConditionInfo
    {
        public int m_nConditionID;
        public int m_nRewardMedalID;
        public byte m_nConditionType;
        public List<uint> m_listItemID = new List<uint>();
        public int m_nCurProgress;
        public int m_nTotalProtgress;
        public bool m_isHaveGot;

        /// <summary>
        /// Condition id, reward medal id, condition type, a ushort count of item ids, current and
        /// total progress, and whether the medal has been taken.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nConditionID = DataIn.GetInt();
            m_nRewardMedalID = DataIn.GetInt();
            m_nConditionType = DataIn.GetByte();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                m_listItemID.Add(DataIn.GetUInt());
            }
            m_nCurProgress = DataIn.GetInt();
            m_nTotalProtgress = DataIn.GetInt();
            m_isHaveGot = DataIn.GetBool();
        }
    }
}
