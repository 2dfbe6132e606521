using PrideLor.Client.Common;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.Windows2
{
    public class WelfareWindowTests : WindowTestBase
    {
        [Fact]
        public void OnlyTheKindsThatAreOnAreListedAndTheInvitationRewardAsksForTheInvitersInfo()
        {
            AllActivityData.m_FresherRewardDataInfo.m_bIsOpen = false;
            UIMgr.ShowUISync(UIFlag.ui_welfare, null, UIFlag.ui_world);
            Frame();
            Assert.NotNull(Part<WelfareUI_Item>(UIFlag.ui_welfare, "m_Grid/InvitationCode"));
            Assert.Null(UIMgr.GetUIWnd(UIFlag.ui_welfare).transform.Find("m_Grid/SevenDaysGifts"));
            Assert.Null(UIMgr.GetUIWnd(UIFlag.ui_welfare).transform.Find("m_Grid/ReChargeCumulation"));

            Tap(UIFlag.ui_welfare, "m_Grid/InvitationCode", "OnClick");
            Request(GameMsgType.MSG_C2S_GetInvitationInviterInfo);
            Reply(GameMsgType.MSG_S2C_GetInvitationInviterInfoSuc, b => b.PutString("INV7"), b => b.PutInt(0),
                b => b.PutString(""), b => b.PutUShort(0), b => b.PutString(""));
            Assert.True(UIMgr.IsUIShowing(UIFlag.ui_recruit));
        }
    }
}
