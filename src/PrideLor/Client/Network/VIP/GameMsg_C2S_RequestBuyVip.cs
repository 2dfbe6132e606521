namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// Buys the VIP card chosen, by its item id.
    /// </summary>
    public class GameMsg_C2S_RequestBuyVip : GameMsgBase
    {
        public uint m_nVipCardID;

        public GameMsg_C2S_RequestBuyVip()
            : base(GameMsgType.MSG_C2S_RequestBuyVip)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nVipCardID);
            return true;
        }
    }
}
