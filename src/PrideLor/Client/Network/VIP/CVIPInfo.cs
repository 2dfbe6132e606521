namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// The player's membership. A lapsed member keeps level and expiry with m_bValid false. Wire
    /// order: level, growth exp, valid flag, expiry (seconds from 1970), growth reward flag.
    /// </summary>
    public class CVIPInfo
    {
        public ushort m_nLevel;
        public int m_nExp;              // growth exp
        public bool m_bValid;
        public uint m_nExpiredTime;
        public bool m_bCanGetGrowth;    //可领取成长奖励

        public void DoDecode(NetReadBuffer DataIn)
        {
            m_nLevel = DataIn.GetUShort();
            m_nExp = DataIn.GetInt();
            m_bValid = DataIn.GetBool();
            m_nExpiredTime = DataIn.GetUInt();
            m_bCanGetGrowth = DataIn.GetBool();
        }
    }
}
