/*
 * Decodes the reply to an item exchange. The payload is a result byte, kept raw instead of cast to
 * an enum, followed by an unsigned mall id.
 */
using PrideLor.Client.Common;
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// 兑换货物回复 MSG_S2C_StarShow_ExchangeItemRes
    /// </summary>
    public class GameMsg_S2C_StarShow_ExchangeItemRes : GameMsgBase
    {
        public byte m_ExchangeItemRes;//兑换货物结果：StarShowExchangeItemRes
        public uint m_nMallId;

        public GameMsg_S2C_StarShow_ExchangeItemRes()
            : base(GameMsgType.MSG_S2C_StarShow_ExchangeItemRes)
        {
        }


        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ExchangeItemRes = DataIn.GetByte();
            m_nMallId = DataIn.GetUInt();
            return true;
        }

        /// <summary>
        /// Returns a new instance whose fields stay at their defaults until doDecode runs.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_ExchangeItemRes();
        }
    }
}
