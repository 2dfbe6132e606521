using System.Reflection;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Room
{
    public class RoomScreenTests
    {
        // The host's room settings refuse a password with Chinese in it and stay open to correct
        // it; any other password closes the panel.
        [Fact]
        public void RoomSettingsRefuseAPasswordWithChinese()
        {
            GameObject panel = new GameObject("RoomInfoSet");
            RoomUI_RoomInfomationSet set = panel.AddComponent<RoomUI_RoomInfomationSet>();
            UIInput pwd = new GameObject("Pwd").AddComponent<UIInput>();
            typeof(RoomUI_RoomInfomationSet).GetField("m_RoomName", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(set, new GameObject("Name").AddComponent<UIInput>());
            typeof(RoomUI_RoomInfomationSet).GetField("m_RoomPwd", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(set, pwd);
            pwd.text = "舞123";
            set.SendMessage("OnConfirmClick");
            Assert.True(panel.activeSelf);
            pwd.text = "123";
            set.SendMessage("OnConfirmClick");
            Assert.False(panel.activeSelf);
        }
    }
}
