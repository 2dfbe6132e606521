/*
 * Reads the mall share activity from a network buffer field by field, in a fixed order that must
 * match the sender, ending with its reward list.
 */
namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// The mall share activity's details: its time span, title, text and the name of its action,
    /// read in that order.
    /// </summary>
    public class CMallShareActivity
    {
        public uint m_nStartTime;
        public uint m_nEndTime;
        public string m_strTitle = string.Empty;
        public string m_strContent = string.Empty;
        public string m_strActionName = string.Empty;
        /// <summary>
        /// Holds RewardItemMall entries built by doDecode; each decode clears it before refilling.
        /// </summary>
        public System.Collections.Generic.List<PrideLor.Client.Common.IRewardBase> m_RewordList = new System.Collections.Generic.List<PrideLor.Client.Common.IRewardBase>();

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nStartTime = DataIn.GetUInt();
            m_nEndTime = DataIn.GetUInt();
            m_strTitle = DataIn.GetPerfixString();
            m_strContent = DataIn.GetPerfixString();
            m_strActionName = DataIn.GetPerfixString();
            m_RewordList.Clear();
            // A ushort count precedes the rewards, so at most 65535 are read; a count of 0 leaves
            // the list empty.
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                RewardItemMall item = new RewardItemMall();
                item.doDecode(DataIn);
                m_RewordList.Add(item);
            }
        }
    }
}
