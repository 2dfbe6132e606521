/*
 * Registers handlers for three account replies on the shared NetMsgObserver. Each handler checks
 * the reply's type and calls MsgWaitMgr.StopWaiting. A failed quick account creation also shows an
 * OK tips box, with its text looked up through SystemTips.
 */
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Login;

namespace PrideLor.Client.Logic.Login
{
    /// <summary>
    /// 登录: the account replies that the login screens do not take themselves.
    /// </summary>
    public class LoginLogic : BaseLogic
    {
        public LoginLogic(NetMsgObserver netObserver) : base(netObserver)
        {
        }

        /// <summary>
        /// Returns a new instance only; handlers are attached when RegistNetMessage runs, so
        /// nothing is handled before that call.
        /// </summary>
        public static LoginLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new LoginLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            // Keeps whatever the base class registers, then adds this class's three handlers.
            base.RegistNetMessage();
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_ACCOUNT_NotActivated, OnAccountNotActive);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_ACCOUNT_CheckActivateResult, OnCheckActivateRes);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_ACCOUNT_QuickCreateAccooutResult, OnQuickCreateAccountRes);
        }

        private void OnAccountNotActive(GameMsgBase msg)
        {
            // A reply of another type under this id is ignored, and the wait is not stopped.
            if (msg as GameMsg_S2C_AccountNotActive != null)
            {
                MsgWaitMgr.StopWaiting();
            }
        }

        private void OnCheckActivateRes(GameMsgBase msg)
        {
            if (msg as GameMsg_S2C_CheckActiveRes != null)
            {
                MsgWaitMgr.StopWaiting();
            }
        }

        private void OnQuickCreateAccountRes(GameMsgBase msg)
        {
            GameMsg_QuickCreateAccountRes res = msg as GameMsg_QuickCreateAccountRes;
            if (res != null)
            {
                // The wait is stopped before the result is checked, so a failure's tips box
                // appears with the wait already ended.
                MsgWaitMgr.StopWaiting();
                // 0 is success; any other result carries its tips key in m_strError.
                if (res.m_nRes != 0)
                {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(res.m_strError));
                }
            }
        }
    }
}
