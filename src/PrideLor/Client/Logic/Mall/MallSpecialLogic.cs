using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;

namespace PrideLor.Client.Logic.Mall
{
    /// <summary>
    /// The special mall's logic: keeps the limited-edition sale's state, title and countdown from
    /// its list reply in MallSpecialData, which the special mall's pages read and which counts the
    /// countdown down. The group-buying and auction replies carry nothing the client reads yet.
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
    }
}
