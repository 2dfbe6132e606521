/*
 * Decodes the lantern shop info: a ushort-counted list of uint guide indexes, then a
 * ushort-counted list of LanternShopItemInfo entries.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// The lantern shop: the indexes the shop guide shows, then the shop's entries, each list
    /// behind a ushort count.
    /// </summary>
    public class GameMsg_S2C_GetLanternInfoResult : GameMsgBase
    {
        public List<uint> m_GuideShowIndex = new List<uint>();
        public List<LanternShopItemInfo> m_ListShopInfo = new List<LanternShopItemInfo>();

        /// <summary>
        /// Tags itself with MSG_S2C_GetLanternShopInfoResult, the shop-info type, even though the
        /// class name does not include the word shop.
        /// </summary>
        public GameMsg_S2C_GetLanternInfoResult()
            : base(GameMsgType.MSG_S2C_GetLanternShopInfoResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            ushort nNum = DataIn.GetUShort();
            for (int i = 0; i < nNum; i++)
            {
                m_GuideShowIndex.Add(DataIn.GetUInt());
            }
            // The second count is read only after every guide index, so the number of guide
            // indexes decides where that count sits.
            nNum = DataIn.GetUShort();
            for (int i = 0; i < nNum; i++)
            {
                LanternShopItemInfo info = new LanternShopItemInfo();
                info.DoDecode(DataIn);
                m_ListShopInfo.Add(info);
            }
            return true;
        }

        /// <summary>
        /// Returns an instance with both lists empty, which this decoder expects because it only
        /// appends to them.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetLanternInfoResult();
        }
    }
}
