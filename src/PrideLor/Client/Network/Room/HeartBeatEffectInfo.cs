/*
 * Effect record decoded as a level byte followed by an int point value.
 */
namespace PrideLor.Client.Network.Room
{
    public class HeartBeatEffectInfo
    {
        public byte m_EffectLev;
        public int m_HBPoint;


        public void doDecode(NetReadBuffer DataIn)
        {
            m_EffectLev = DataIn.GetByte();
            m_HBPoint = DataIn.GetInt();
        }
    }
}
