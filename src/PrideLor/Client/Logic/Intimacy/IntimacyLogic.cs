/*
 * Registers eight server messages. Five failure replies carry an error key, which ShowError turns
 * into text through SystemTips and shows in an OK box; no stored state changes on a failure. The
 * two love declaration replies overwrite the same field on the stored couple info. The room
 * intimacy reply sets one value in IntimacyData. Every handler drops a message whose type does not
 * match its cast.
 */
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Couple;
using PrideLor.Client.Network.Intimacy;

namespace PrideLor.Client.Logic.Intimacy
{
    /// <summary>
    /// 情侣亲密: the couple requests' failures, shown as tips, and the love declaration, kept in
    /// CoupleData; the room's intimacy, kept in IntimacyData. MainLogic takes the couple successes
    /// and notices.
    /// </summary>
    public class IntimacyLogic : BaseLogic
    {
        public IntimacyLogic(NetMsgObserver netObserver) : base(netObserver)
        {
        }

        public static IntimacyLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new IntimacyLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendCoupleApplyFail, OnSendCoupleApplyFail);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AcceptCoupleRequestFail, OnAcceptCoupleRequestFail);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestSeparateFail, OnRequestSeparateFail);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestDivorceFail, OnRequestDivorceFail);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeLoveDeclarationFail, OnChangeLoveDeclarationFail);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeLoveDeclarationSuc, OnChangeLoveDeclarationSuc);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyChangeLoveDeclaration, OnNotifyChangeLoveDeclaration);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RoomIntimacyNoticy, OnRoomIntimacy);
        }

        /// <summary>
        /// All five failure handlers share this path, so changing how couple errors are shown means
        /// changing it here only.
        /// </summary>
        private static void ShowError(string error)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(error));
        }

        private void OnSendCoupleApplyFail(GameMsgBase msg)
        {
            GameMsg_S2C_SendCoupleApplyFail res = msg as GameMsg_S2C_SendCoupleApplyFail;
            if (res != null)
            {
                ShowError(res.m_Error);
            }
        }

        private void OnAcceptCoupleRequestFail(GameMsgBase msg)
        {
            GameMsg_S2C_AcceptCoupleRequestFail res = msg as GameMsg_S2C_AcceptCoupleRequestFail;
            if (res != null)
            {
                // This reply keeps its error key in m_strError, while the other failure replies
                // use m_Error.
                ShowError(res.m_strError);
            }
        }

        private void OnRequestSeparateFail(GameMsgBase msg)
        {
            GameMsg_S2C_RequestSeparateFail res = msg as GameMsg_S2C_RequestSeparateFail;
            if (res != null)
            {
                ShowError(res.m_Error);
            }
        }

        private void OnRequestDivorceFail(GameMsgBase msg)
        {
            GameMsg_S2C_RequestDivorceFail res = msg as GameMsg_S2C_RequestDivorceFail;
            if (res != null)
            {
                ShowError(res.m_Error);
            }
        }

        private void OnChangeLoveDeclarationFail(GameMsgBase msg)
        {
            GameMsg_S2C_ChangeLoveDeclarationFail res = msg as GameMsg_S2C_ChangeLoveDeclarationFail;
            if (res != null)
            {
                ShowError(res.m_Error);
            }
        }

        private void OnChangeLoveDeclarationSuc(GameMsgBase msg)
        {
            GameMsg_S2C_ChangeLoveDeclarationSuc res = msg as GameMsg_S2C_ChangeLoveDeclarationSuc;
            // The new text is written only when a couple record exists; without one, the reply is
            // ignored and no record is created.
            if (res != null && CoupleData.m_MyCoupleInfo != null)
            {
                CoupleData.m_MyCoupleInfo.m_LoveDeclaration = res.m_NewDeclaration;
            }
        }

        private void OnNotifyChangeLoveDeclaration(GameMsgBase msg)
        {
            GameMsg_S2C_NotifyChangeLoveDeclaration res = msg as GameMsg_S2C_NotifyChangeLoveDeclaration;
            if (res != null && CoupleData.m_MyCoupleInfo != null)
            {
                // This is the same write as the success reply, so the stored declaration is
                // whichever of the two messages arrived last.
                CoupleData.m_MyCoupleInfo.m_LoveDeclaration = res.m_NewDeclaration;
            }
        }

        private void OnRoomIntimacy(GameMsgBase msg)
        {
            GameMsg_S2C_RoomIntimacyNoticy res = msg as GameMsg_S2C_RoomIntimacyNoticy;
            if (res != null)
            {
                // The value is passed on as sent, with no range check here.
                IntimacyData.SetRoomIntimacy(res.m_nIntimacy);
            }
        }
    }
}
