/*
 * Decodes the VIP crystal trade info: the trade list first, then the two VIP trade counts and the
 * money type.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// The crystal trades (behind a ushort count), the VIP's most and current trades, and the money
    /// type they cost.
    /// </summary>
    public class GameMsg_S2C_GetVipBuyCrystalInfoResult : GameMsgBase
    {
        public List<LanternCrystalTradeInfo> m_CrystalTradeList = new List<LanternCrystalTradeInfo>();
        public uint m_CrystalTradeVipMaxCount;
        public uint m_CrystalTradeVipCurCount;
        public byte m_MoneyType;

        public GameMsg_S2C_GetVipBuyCrystalInfoResult()
            : base(GameMsgType.MSG_S2C_GetVipBuyCrystalInfoResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The list comes first, so each LanternCrystalTradeInfo has to read exactly its own
            // bytes, or the two uints and the money byte after it are read from the wrong place.
            ushort nNum = DataIn.GetUShort();
            for (int i = 0; i < nNum; i++)
            {
                LanternCrystalTradeInfo info = new LanternCrystalTradeInfo();
                info.DoDecode(DataIn);
                m_CrystalTradeList.Add(info);
            }
            // The maximum and current VIP trade counts are both uints; this class stores them as
            // sent and does not compare them.
            m_CrystalTradeVipMaxCount = DataIn.GetUInt();
            m_CrystalTradeVipCurCount = DataIn.GetUInt();
            m_MoneyType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetVipBuyCrystalInfoResult();
        }
    }
}
