/*
 * Checks two couple windows against a WindowServer that captures outgoing messages. The accept
 * window shows only OK for an answer (m_IsResult set) and Accept for a request, and accepting
 * sends the requester's role id and closes the window. The separate window sends a separate
 * request, or a divorce request once the couple is married, each carrying the partner's role id.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Couple;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.Couple
{
    public class CoupleTests
    {
        [Fact]
        public void ARequestIsAnsweredByItsSenderIdAndAnAnswerIsOnlyRead()
        {
            using (WindowServer server = new WindowServer())
            {
                CoupleApplyResData answer = new CoupleApplyResData();
                answer.m_IsResult = true;
                answer.m_RoleId = 5;
                answer.m_RoleName = "Amy";
                CoupleUI_AcceptCtrl wnd = TestWindows.Show<CoupleUI_AcceptCtrl>(UIFlag.ui_couple_accept, answer);
                Assert.False(wnd.transform.Find("m_BtnAccept").gameObject.activeSelf);
                Assert.True(wnd.transform.Find("m_BtnOK").gameObject.activeSelf);

                CoupleApplyResData request = new CoupleApplyResData();
                request.m_RoleId = 5;
                request.m_RoleName = "Amy";
                // Reshowing with a request switches the buttons on the instance already held in
                // wnd, so the open window is reused.
                UIMgr.ShowUISync(UIFlag.ui_couple_accept, request);
                Assert.True(wnd.transform.Find("m_BtnAccept").gameObject.activeSelf);
                Assert.False(wnd.transform.Find("m_BtnOK").gameObject.activeSelf);
                wnd.gameObject.SendMessage("OnClickAccept");
                // The accept message carries the role id 5 of the request.
                Assert.Equal(5u, server.Next(GameMsgType.MSG_C2S_AcceptCoupleApply).GetUInt());
                Assert.False(UIMgr.IsUIShowing(UIFlag.ui_couple_accept));
            }
        }

        [Fact]
        public void AMarriedCoupleIsDivorcedAndAnyOtherSeparated()
        {
            using (WindowServer server = new WindowServer())
            {
                CoupleInfo couple = new CoupleInfo();
                couple.m_CoupleRoleId = 9;
                couple.m_CoupleName = "Bob";
                // Couple state is global, so BeSeparate in finally returns later tests to no
                // couple.
                CoupleData.BeCouple(couple, 1);
                try
                {
                    UIMgr.ShowUISync(UIFlag.ui_couple_separate);
                    UIMgr.GetUIWnd(UIFlag.ui_couple_separate).gameObject.SendMessage("OnClickOK");
                    Assert.Equal(9u, server.Next(GameMsgType.MSG_C2S_RequestSeparate).GetUInt());

                    // Only m_HasMarried changes between the two rounds, and it alone turns the
                    // separate request into a divorce.
                    couple.m_HasMarried = true;
                    UIMgr.ShowUISync(UIFlag.ui_couple_separate);
                    UIMgr.GetUIWnd(UIFlag.ui_couple_separate).gameObject.SendMessage("OnClickOK");
                    Assert.Equal(9u, server.Next(GameMsgType.MSG_C2S_RequestDivorce).GetUInt());
                }
                finally
                {
                    CoupleData.BeSeparate();
                }
            }
        }
    }
}
