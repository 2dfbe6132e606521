/*
 * Server message for handing coins back, whose body is one unsigned integer decoded into m_MBCoin.
 */
namespace PrideLor.Client.Network.RedPacket
{
    /// <summary>
    /// 服务器返还红包
    /// </summary>
    public class GameMsg_S2C_HandBackPacket : GameMsgBase
    {

        public GameMsg_S2C_HandBackPacket()
            : base(GameMsgType.MSG_S2C_HandBackPacket)
        {

        }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_MBCoin = DataIn.GetUInt();
            return true;
        }

        public uint m_MBCoin;
    }
}
