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
    }
}
