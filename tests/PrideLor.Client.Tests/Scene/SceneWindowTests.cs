using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.Scene
{
    public class SceneWindowTests : WindowTestBase
    {
        // A guide goes back to the world with the settings window's guide tab as its second
        // window; a kick's tip comes with the back data.
        [Fact]
        public void BackToTheWorldOpensTheSecondWindowWithItsDataAndShowsTheTip()
        {
            BackToWorldData data = new BackToWorldData();
            data.m_strTips = "RoomKick_HostKick";
            data.m_SecondFlagToWorld = new GuideSwitchInfo(UIFlag.ui_allgamesetting, SettingType.Guide);
            IEnumerator itor = SceneSwitchMgr.SwitchToScence(new WorldSceneSwitch(UIFlag.ui_world, data));
            while (itor.MoveNext())
            {
                Frame();
            }
            Assert.True(UIMgr.IsUIShowing(UIFlag.ui_world));
            Assert.Equal(SettingType.Guide, ((AllSettingUI_Control)UIMgr.GetUIWnd(UIFlag.ui_allgamesetting)).CurrentType);
            Assert.Single(TestWindows.Boxes);
        }
    }
}
