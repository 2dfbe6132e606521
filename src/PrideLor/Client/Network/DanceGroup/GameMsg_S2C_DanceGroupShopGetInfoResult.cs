/*
 * Shop contents reply: an error byte, then a ushort-counted run of entries, each decoded by
 * DanceGroupShopExchangeInfo.DoDecode from the same buffer.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// 发送商店信息
    /// </summary>
    public class GameMsg_S2C_DanceGroupShopGetInfoResult : GameMsgBase
    {
        public byte m_nErrorType;
        /// <summary>
        /// doDecode appends to this list rather than replacing it, so on the same instance the
        /// entries from a second decode join those from the first.
        /// </summary>
        public List<DanceGroupShopExchangeInfo> m_ListShopInfo = new List<DanceGroupShopExchangeInfo>();
        public GameMsg_S2C_DanceGroupShopGetInfoResult()
            : base(GameMsgType.MSG_S2C_DanceGroupShopGetInfoResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            ushort nNum = DataIn.GetUShort();
            for (int i = 0 ; i < nNum ; i++)
            {
                DanceGroupShopExchangeInfo Info = new DanceGroupShopExchangeInfo();
                Info.DoDecode(DataIn);
                m_ListShopInfo.Add(Info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroupShopGetInfoResult();
        }
    }
}
