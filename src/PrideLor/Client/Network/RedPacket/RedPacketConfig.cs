/*
 * Holds one red-packet option row, decoded as uint, float, uint, uint.
 */
namespace PrideLor.Client.Network.RedPacket
{
    public class RedPacketConfig 
    {
        public uint      m_MBCoin;         //比率个数
        public float     m_ExchangeRate;   //比率
        public uint      m_MinNum;         //最小个数
        public uint      m_MaxNum;         //最大个数
        /// <summary>
        /// The four reads assume the buffer is at the start of a row, which holds when
        /// RedPacketConfigInfo's loop calls this method once per row.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_MBCoin = DataIn.GetUInt() ;
            m_ExchangeRate = DataIn.GetFloat();
            m_MinNum = DataIn.GetUInt();
            m_MaxNum = DataIn.GetUInt();

        }

    }
}
