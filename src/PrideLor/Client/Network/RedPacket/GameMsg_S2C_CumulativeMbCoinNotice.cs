/*
 * Server notice whose body holds one unsigned integer, decoded into m_MBCoin.
 */
namespace PrideLor.Client.Network.RedPacket
{
    /// <summary>
    /// 累加的MB币数目通知
    /// </summary>
    public class GameMsg_S2C_CumulativeMbCoinNotice : GameMsgBase
    {
        public GameMsg_S2C_CumulativeMbCoinNotice() : base(GameMsgType.MSG_S2C_CumulativeMbCoinNotice)
        {

        }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // This is the only read, so any bytes after this uint are left in the buffer.
            m_MBCoin = DataIn.GetUInt();
            return true;
        }
        public uint m_MBCoin;
    }
}
