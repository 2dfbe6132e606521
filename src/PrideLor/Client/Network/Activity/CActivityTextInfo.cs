namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// An activity whose page shows only its title, text and time (the hourly online, plain text
    /// and studio share activities): after the header and what the activity reads of its own
    /// (DecodeBody), its start and end times, title and text, as ChargeRewardActivityInfo's.
    /// </summary>
    public class CActivityTextInfo : CActivityCommonInfo
    {
        public uint m_nStartTime;
        public uint m_nEndTime;
        public string m_strTitle = string.Empty;
        public string m_strContent = string.Empty;

        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);
            if (CheckSelfActivityType())
            {
                DecodeBody(DataIn);
                m_nStartTime = DataIn.GetUInt();
                m_nEndTime = DataIn.GetUInt();
                m_strTitle = DataIn.GetPerfixString();
                m_strContent = DataIn.GetPerfixString();
            }
        }

        protected virtual void DecodeBody(NetReadBuffer DataIn)
        {
        }
    }
}
