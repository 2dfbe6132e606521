namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// The exchange of the shop entry at an index.
    /// </summary>
    public class GameMsg_C2S_ExchangeLanternItem : GameMsgBase
    {
        public uint m_nIndex;

        public GameMsg_C2S_ExchangeLanternItem()
            : base(GameMsgType.MSG_C2S_ExchangeLanternItem)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nIndex);
            return true;
        }
    }
}
