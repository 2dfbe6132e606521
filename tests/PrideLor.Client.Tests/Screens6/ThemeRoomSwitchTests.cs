using System.Reflection;
using PrideLor.Client.Logic;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Screens6
{
    public class ThemeRoomSwitchTests
    {
        // The theme-room switch notice counts down one whole second of frame time at a time as
        // mm:ss after its tips, and at zero keeps the tips with no time.
        [Fact]
        public void TheSwitchNoticeCountsDownWholeSeconds()
        {
            GameObject go = new GameObject("ThemeRoomSwitch");
            UILabel label = go.AddComponent<UILabel>();
            UI_ThemeRoomSwitchCtrl ctrl = go.AddComponent<UI_ThemeRoomSwitchCtrl>();
            typeof(UI_ThemeRoomSwitchCtrl).GetField("m_LblCountDown", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ctrl, label);
            try
            {
                ctrl.OnShowWnd(new WndData(new ThemeRoomSwitchParam { Tips = "Switch", CountdownTime = 62 }));
                Assert.Equal("Switch 01:02", label.text);

                Engine.Tick(0.6f);
                Assert.Equal("Switch 01:02", label.text);
                Engine.Tick(0.6f);
                Assert.Equal("Switch 01:01", label.text);

                for (int i = 0; i < 61; i++)
                {
                    Engine.Tick(1f);
                }
                Assert.Equal("Switch ", label.text);
            }
            finally
            {
                Object.DestroyImmediate(go);
            }
        }
    }
}
