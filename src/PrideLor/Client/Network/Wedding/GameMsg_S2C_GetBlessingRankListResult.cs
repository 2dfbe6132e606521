/*
 * Decodes one page of the blessing ranking: the page index, the total count, and then a separate
 * 16-bit item count that alone bounds the loop over BlessingRankItemInfo entries.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Wedding
{
    public class GameMsg_S2C_GetBlessingRankListResult : GameMsgBase
    {
        public ushort m_pageIndex = 1;
        public ushort m_nTotalCount;
        public List<BlessingRankItemInfo> m_RankInfoList = new List<BlessingRankItemInfo>();

        public GameMsg_S2C_GetBlessingRankListResult()
            : base(GameMsgType.MSG_S2C_GetBlessingRankListResult)
        {

        }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_pageIndex = DataIn.GetUShort();
            m_nTotalCount = DataIn.GetUShort();

            ushort count = DataIn.GetUShort();

            // For example, page 2 with a total of 35 and an item count of 10 yields ten entries
            // while m_nTotalCount keeps 35. Items are appended, so a reused instance would
            // accumulate them.
            for (int i = 0; i < count; ++i)
            {
                BlessingRankItemInfo tmp = new BlessingRankItemInfo();
                tmp.DoDecode(DataIn);
                m_RankInfoList.Add(tmp);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetBlessingRankListResult();
        }
    }
}
