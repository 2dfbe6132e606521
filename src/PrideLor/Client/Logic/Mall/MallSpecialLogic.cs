using PrideLor.Client.Network;
using PrideLor.Client.Network.Mall;

namespace PrideLor.Client.Logic.Mall
{
    /// <summary>
    /// Keeps the sale state of the special mall's limited-edition and group-buying pages in
    /// MallSpecialData; the pages refresh from it when the same replies reach them.
    /// </summary>
    public class MallSpecialLogic : BaseLogic
    {
        public MallSpecialLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static MallSpecialLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new MallSpecialLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestLimitedEditionListRes, OnLimitedEditionList);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestGroupBuyingListRes, OnGroupBuyingList);
        }

        private void OnLimitedEditionList(GameMsgBase msg)
        {
            GameMsg_S2C_RequestLimitedEditionListRes res = msg as GameMsg_S2C_RequestLimitedEditionListRes;
            if (res != null)
            {
                MallSpecialData.m_LimitedEditionState = res.m_nState;
                MallSpecialData.m_LimitedEditionTitle = res.m_strTitle;
                MallSpecialData.m_LimitedEditionCD = res.m_nCountDown;
            }
        }

        private void OnGroupBuyingList(GameMsgBase msg)
        {
            GameMsg_S2C_RequestGroupBuyingListRes res = msg as GameMsg_S2C_RequestGroupBuyingListRes;
            if (res != null)
            {
                MallSpecialData.m_GroupBuyingState = res.m_nState;
            }
        }
    }
}
