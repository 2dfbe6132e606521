using PrideLor.Client.Common;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.LWStar
{
    public class LWStarWindowTests : WindowTestBase
    {
        // The PK stage's switch shows the switching window, which the stage reports each round's
        // loading to, with the PK window.
        [Fact]
        public void ThePKSwitchShowsTheSwitchingWindowWithThePKWindow()
        {
            Steps.Ticking(new LWStarPKSceneSwitch().PrepareUIAndData());
            Assert.True(UIMgr.IsUIShowing(UIFlag.ui_lwstarpk));
            CatWalkSwitching_Control.SetSwitchingProgress(50);
            Assert.Equal("50%", Part<UILabel>(UIFlag.ui_catwalkswitching, "m_txtProgress").text);
        }
    }
}
