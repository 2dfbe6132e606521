/*
 * Request message whose body is only the uint index that doEncode writes. The message type is set
 * once in the constructor through the base class.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// 客户端请求兑现商品
    /// </summary>
    public class GameMsg_C2S_DanceGroupShopExchange : GameMsgBase
    {
        public uint m_nIndex;

        public GameMsg_C2S_DanceGroupShopExchange()
            : base(GameMsgType.MSG_C2S_DanceGroupShopExchange)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nIndex);
            return true;
        }
    }
}
