/*
 * Checks the message box in two parts. The box window lists entries queued with MsgBoxData.AddMsg;
 * opening one hands its parameter to that entry's own window and drops the entry from the list.
 * Notices work on ids taken from an entry block: the Sns tab asks the server for a page of ids it
 * has no data for, the Sns range skips other types, and notices delivered through MsgBoxLogic are
 * cached by id. Every test clears the static MsgBoxData in the end.
 */
using System.Collections.Generic;
using System.Reflection;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Couple;
using PrideLor.Client.Network.MsgBox;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.MsgBox
{
    public class MsgBoxTests
    {
        [Fact]
        public void TheBoxListsItsEntriesAndAnOpenedEntryLeavesItForItsWindow()
        {
            using (WindowServer server = new WindowServer())
            {
                // Cleared first so the box holds only the two entries added here.
                MsgBoxData.ClearMsgBoxCache();
                RewardWndParam reward = new RewardWndParam();
                reward.m_PlayAni = true;
                // Each entry holds a type, the window it opens, that window's parameter and the
                // text shown in its row.
                MsgBoxData.AddMsg(MsgBoxInfoType.RewardBringUp, UIFlag.ui_reward, reward, "gift");
                MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.ui_couple_accept, new CoupleApplyResData(), "Amy");
                try
                {
                    // Docked as a main screen docks it, then tapped.
                    MsgBoxUI_BoxCtrl.AttachMsgBox(new GameObject("dock").transform);
                    // Tapping the docked panel opens the box window.
                    MsgBoxUI_BoxCtrl.BoxPanelParent.gameObject.SendMessage("OnClick");
                    UIWnd wnd = UIMgr.GetUIWnd(UIFlag.ui_msgbox);
                    Assert.True(UIMgr.IsUIShowing(UIFlag.ui_msgbox));
                    // The new-message count shows both queued entries.
                    Assert.Equal("2", TestWindows.Part<UILabel>(wnd, "m_MsgTab/m_txtNewMsgCount").text);
                    Transform grid = wnd.transform.Find("m_ItemList/m_Grid");
                    Assert.Equal("gift", grid.Find("m_preItem0/m_Text").GetComponent<UILabel>().text);
                    Assert.Equal("Amy", grid.Find("m_preItem1/m_Text").GetComponent<UILabel>().text);

                    // Selecting the first entry, then a tick for the option list, before pressing
                    // open.
                    grid.Find("m_preItem0").gameObject.SendMessage("OnClick");
                    Engine.Tick(0.01f);
                    wnd.transform.Find("m_ItemList/m_OptionList/m_OptionOpenObj").gameObject.SendMessage("OnClick");
                    Assert.True(UIMgr.IsUIShowing(UIFlag.ui_reward));
                    Assert.False(UIMgr.IsUIShowing(UIFlag.ui_msgbox));
                    // Opening from the box turns off the reward parameter's m_PlayAni, which was
                    // set to true above.
                    Assert.False(reward.m_PlayAni);
                    // Only the opened entry left the list.
                    Assert.Single(MsgBoxData.MsgList);
                }
                finally
                {
                    MsgBoxData.ClearMsgBoxCache();
                    // The dock is reached through BoxPanelParent before detaching, because it
                    // cannot be found that way afterwards.
                    GameObject dock = MsgBoxUI_BoxCtrl.BoxPanelParent.parent.gameObject;
                    MsgBoxUI_BoxCtrl.DettachMsgBox();
                    Object.DestroyImmediate(dock);
                }
            }
        }

        [Fact]
        public void TheNoticesTabAsksForTheNoticesOfItsFirstPage()
        {
            using (WindowServer server = new WindowServer())
            {
                // The notices the role's enter message names: one, not yet fetched.
                NetWriteBuffer keys = new NetWriteBuffer();
                // A count of 1, then one entry: id 11, a uint, a byte, the Sns type and a false
                // flag.
                keys.PutUShort(1);
                keys.PutUInt(11);
                keys.PutUInt(0);
                keys.PutByte(0);
                keys.PutByte((byte)MsgInfoType.Sns);
                keys.PutBool(false);
                MsgBoxData.SerializeMsgBoxData(new NetReadBuffer(keys.ToArray()));
                try
                {
                    UIWnd wnd = TestWindows.Show<MsgBoxUI_Ctrl>(UIFlag.ui_msgbox, null);
                    // The notices a page shows, as the prefab sets it.
                    typeof(MsgBoxUI_Sns).GetField("m_nItemCount", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(TestWindows.Part<MsgBoxUI_Sns>(wnd, "m_Sns"), 4);
                    wnd.gameObject.SendMessage("OnClickSnsTab");
                    Engine.Tick(0.01f);
                    // The page request holds a count of 1 and the one unfetched id, 11.
                    NetReadBuffer sent = server.Next(GameMsgType.MSG_C2S_InfoCenterGetIDRes);
                    Assert.Equal(1, sent.GetUShort());
                    Assert.Equal(11u, sent.GetUInt());
                }
                finally
                {
                    MsgBoxData.SerializeMsgBoxData(null);
                }
            }
        }

        [Fact]
        public void MsgBoxListsTheActivityNoticesAndCountsTheUnread()
        {
            NetWriteBuffer block = new NetWriteBuffer();
            block.PutUShort(3);
            uint[] ids = { 11, 12, 13 };
            // Ids 11 and 13 are Sns and 12 is News; 11 is read, while 12 and 13 are not.
            byte[] types = { (byte)MsgInfoType.Sns, (byte)MsgInfoType.News, (byte)MsgInfoType.Sns };
            bool[] read = { true, false, false };
            for (int i = 0; i < 3; i++)
            {
                block.PutUInt(ids[i]);
                block.PutUInt(0);
                block.PutByte(0);
                block.PutByte(types[i]);
                block.PutBool(read[i]);
            }
            MsgBoxData.SerializeMsgBoxData(new NetReadBuffer(block.ToArray()));
            // The Sns range from 0 for 5 holds 11 and 13 only; a start of 2 is past the two Sns
            // ids, so the result is null.
            Assert.Equal(new List<uint> { 11, 13 }, MsgBoxData.GetSnsListRange(0, 5));
            Assert.Null(MsgBoxData.GetSnsListRange(2, 5));
            // Of the two unread entries, 12 and 13, the count comes out as 1.
            Assert.Equal(1, MsgBoxData.NewCountAll);
            MsgBoxData.ClearMsgBoxCache();
        }

        [Fact]
        public void InfoCenterNoticesAreCachedWithTheirLink()
        {
            NetMsgObserver observer = new NetMsgObserver();
            MsgBoxLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutUShort(1);
            body.PutUInt(41);
            body.PutUInt(0);
            body.PutByte(0);
            body.PutString("icon");
            body.PutByte(0);
            body.PutString("Title");
            body.PutString("Come dance");
            body.PutString("http://127.0.0.1/");
            LogicNet.Deliver(GameMsgType.Msg_S2C_InfoCenterGetIDRes, body);
            observer.Disable();
            // Once notice 41 has been delivered, CheckHasSnsData lists no ids still to fetch for
            // it.
            Assert.Empty(MsgBoxData.CheckHasSnsData(new System.Collections.Generic.List<uint> { 41 }));
            Assert.Equal("Come dance", MsgBoxData.GetSnsInfo(41).m_strData);
            // The notice was sent with a non-empty link string, and it is cached with m_hasLink
            // set.
            Assert.True(MsgBoxData.GetSnsInfo(41).m_hasLink);
            MsgBoxData.ClearMsgBoxCache();
        }
    }
}
