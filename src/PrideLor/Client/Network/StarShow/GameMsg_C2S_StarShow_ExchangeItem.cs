/*
 * Builds the client request to exchange goods. doEncode writes the single unsigned index chosen by
 * the caller as the whole payload.
 */
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// 兑换货物 MSG_C2S_StarShow_ExchangeItem
    /// </summary>
    public class GameMsg_C2S_StarShow_ExchangeItem : GameMsgBase
    {
        public uint m_nIndex;

        public GameMsg_C2S_StarShow_ExchangeItem()
            : base(GameMsgType.MSG_C2S_StarShow_ExchangeItem)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nIndex);
            return true;
        }
    }
}
