using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Mall;

namespace PrideLor.Client.Logic.Mall
{
    /// <summary>
    /// Shows the server's answer to a renewal sent from the mall (MallUtil.OnRenew), which no
    /// screen takes.
    /// </summary>
    public class MallLogic : BaseLogic
    {
        public MallLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static MallLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new MallLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_RENEWRESULT, OnRenewResult);
        }

        /// <summary>
        /// Like the buy, send and ask-for results, the text of the reply is a tips key.
        /// </summary>
        private void OnRenewResult(GameMsgBase msg)
        {
            GameMsg_S2C_MallRenewResult res = msg as GameMsg_S2C_MallRenewResult;
            if (res != null)
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(res.strReturn), null);
            }
        }
    }
}
