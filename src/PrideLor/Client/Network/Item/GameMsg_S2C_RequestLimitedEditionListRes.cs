using System.Collections.Generic;
using PrideLor.Client.Network.Mall;

namespace PrideLor.Client.Network.Item
{
    /// <summary>
    /// The limited-edition sale's state, title and countdown (seconds), which MallSpecialLogic
    /// keeps in MallSpecialData, and the page that MallSpecialUI_Control shows (a search's, with
    /// its keywords): the page number, the goods in all, the page's goods.
    /// </summary>
    public class GameMsg_S2C_RequestLimitedEditionListRes : GameMsgBase
    {
        public byte m_nState;
        public string m_strTitle = string.Empty;
        public uint m_nCountDown;
        public bool m_bSearch;
        public string m_strKeywords = string.Empty;
        public ushort m_nPage;
        public ushort m_nTotal;
        public List<LimitedEditionItem> m_Items = new List<LimitedEditionItem>();

        public GameMsg_S2C_RequestLimitedEditionListRes()
            : base(GameMsgType.MSG_S2C_RequestLimitedEditionListRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nState = DataIn.GetByte();
            m_strTitle = DataIn.GetPerfixString();
            m_nCountDown = DataIn.GetUInt();
            m_bSearch = DataIn.GetBool();
            m_strKeywords = DataIn.GetPerfixString();
            m_nPage = DataIn.GetUShort();
            m_nTotal = DataIn.GetUShort();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                LimitedEditionItem item = new LimitedEditionItem();
                item.doDecode(DataIn);
                m_Items.Add(item);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestLimitedEditionListRes();
        }
    }
}
