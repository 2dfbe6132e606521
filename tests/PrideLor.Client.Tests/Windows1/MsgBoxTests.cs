using PrideLor.Client.Common;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Network.Couple;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Windows1
{
    public class MsgBoxTests
    {
        [Fact]
        public void TheBoxListsItsEntriesAndAnOpenedEntryLeavesItForItsWindow()
        {
            using (WindowServer server = new WindowServer())
            {
                MsgBoxData.ClearMsgBoxCache();
                RewardWndParam reward = new RewardWndParam();
                reward.m_PlayAni = true;
                MsgBoxData.AddMsg(MsgBoxInfoType.RewardBringUp, UIFlag.ui_reward, reward, "gift");
                MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.ui_couple_accept, new CoupleApplyResData(), "Amy");
                try
                {
                    // Docked as a main screen docks it, then tapped.
                    MsgBoxUI_BoxCtrl.AttachMsgBox(new GameObject("dock").transform);
                    MsgBoxUI_BoxCtrl.BoxPanelParent.gameObject.SendMessage("OnClick");
                    UIWnd wnd = UIMgr.GetUIWnd(UIFlag.ui_msgbox);
                    Assert.True(UIMgr.IsUIShowing(UIFlag.ui_msgbox));
                    Assert.Equal("2", WindowServer.Part<UILabel>(wnd, "m_MsgTab/m_txtNewMsgCount").text);
                    Transform grid = wnd.transform.Find("m_ItemList/m_Grid");
                    Assert.Equal("gift", grid.Find("m_preItem0/m_Text").GetComponent<UILabel>().text);
                    Assert.Equal("Amy", grid.Find("m_preItem1/m_Text").GetComponent<UILabel>().text);

                    grid.Find("m_preItem0").gameObject.SendMessage("OnClick");
                    Engine.Tick(0.01f);
                    wnd.transform.Find("m_ItemList/m_OptionList/m_OptionOpenObj").gameObject.SendMessage("OnClick");
                    Assert.True(UIMgr.IsUIShowing(UIFlag.ui_reward));
                    Assert.False(UIMgr.IsUIShowing(UIFlag.ui_msgbox));
                    Assert.False(reward.m_PlayAni);
                    Assert.Single(MsgBoxData.MsgList);
                }
                finally
                {
                    MsgBoxData.ClearMsgBoxCache();
                    GameObject dock = MsgBoxUI_BoxCtrl.BoxPanelParent.parent.gameObject;
                    MsgBoxUI_BoxCtrl.DettachMsgBox();
                    Object.DestroyImmediate(dock);
                }
            }
        }
    }
}
