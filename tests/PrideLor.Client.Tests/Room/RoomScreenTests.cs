using System.Reflection;
using PrideLor.Client.Common;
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
        // The start area by place: a ready dancer sees Cancel and Watch, an audience member sees
        // an enabled Join and the watching mark, the host sees Start and a greyed Join.
        [Fact]
        public void StartAreaShowsTheButtonsOfThePlayersPlace()
        {
            RoomUI_StartAreaControl area = new GameObject("StartArea").AddComponent<RoomUI_StartAreaControl>();
            GameObject watching = new GameObject("Watching");
            typeof(RoomUI_StartAreaControl).GetField("m_Watching", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(area, watching);
            string[] names = { "m_StartBtn", "m_ReadyBtn", "m_CancleBtn", "m_InviteBtn", "m_WatchBtn", "m_JoinBtn" };
            UIImageButton[] btns = new UIImageButton[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                btns[i] = new GameObject(names[i]).AddComponent<UIImageButton>();
                typeof(RoomUI_StartAreaControl).GetField(names[i], BindingFlags.NonPublic | BindingFlags.Instance).SetValue(area, btns[i]);
            }
            area.SetStartArea(false, RoleRoomType.Dancer, RoleRoomState.Ready);
            Assert.Equal(new[] { false, false, true, false, true, false }, System.Array.ConvertAll(btns, b => b.gameObject.activeSelf));
            area.SetStartArea(false, RoleRoomType.Audience, RoleRoomState.Wait);
            Assert.True(btns[5].gameObject.activeSelf && btns[5].isEnabled && watching.activeSelf);
            area.SetStartArea(true, RoleRoomType.Dancer, RoleRoomState.Wait);
            Assert.True(btns[0].gameObject.activeSelf && btns[5].gameObject.activeSelf && !btns[5].isEnabled);
        }
    }
}
