using PrideLor.Client.Common;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.Guide
{
    public class GuideBackTests : WindowTestBase
    {
        // The audition guide has no lesson written: its window goes back to the world as the drum
        // lesson's skip does, with the settings window on its guide tab, and tells the server of
        // no room's loading (the world's zone comes first).
        [Fact]
        public void TheAuditionGuideGoesBackToTheWorldOnTheGuideTabSendingNoRoomMessage()
        {
            Steps.Ticking(MainLogic.SwitchToGuide(SongMode.Audition, true, new GuideSwitchInfo(UIFlag.ui_allgamesetting, SettingType.Guide)));
            for (int i = 0; i < 600 && SceneSwitchMgr.IsSwitch; i++)
            {
                Frame();
            }
            Assert.True(UIMgr.IsUIShowing(UIFlag.ui_world));
            Assert.Equal(SettingType.Guide, ((AllSettingUI_Control)UIMgr.GetUIWnd(UIFlag.ui_allgamesetting)).CurrentType);
            Request(GameMsgType.MSG_C2S_EnterZone);
        }
    }
}
