/*
 * Decodes the wedding record list as a 32-bit count followed by that many WeddingStatusItemInfo
 * entries, unlike the 16-bit counts used by the other list results.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Wedding
{
    public class GameMsg_S2C_GetWeddingRecordListResult : GameMsgBase
    {

        public List<WeddingStatusItemInfo> m_WeddingInfoList = new List<WeddingStatusItemInfo>();

        public GameMsg_S2C_GetWeddingRecordListResult()
            : base(GameMsgType.MSG_S2C_GetWeddingRecordListResult)
        {

        }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Because the count is a signed int, a value of zero or below never enters the loop
            // and leaves the list empty.
            int count = DataIn.GetInt();

            for (int i = 0; i < count; ++i)
            {
                WeddingStatusItemInfo tmp = new WeddingStatusItemInfo();
                tmp.DoDecode(DataIn);
                m_WeddingInfoList.Add(tmp);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetWeddingRecordListResult();
        }
    }
}
