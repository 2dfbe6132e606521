using PrideLor.Client.Common;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Activity
{
    public class ActivityUI_MallShareTests : WindowTestBase
    {
        // The centre opened on the mall share lists its reward rows under its text, which its
        // wrapped label puts on two lines, and marks the activity read.
        [Fact]
        public void TheMallSharePageListsItsRewardRowsUnderItsTextAndMarksItRead()
        {
            // The scene's font set-up, which the page measures its text with, as the start makes it.
            GameObject start = Placeholder.SceneObject("GameStart", typeof(GameStart));
            UIMgr.ShowUISync(UIFlag.ui_activitycenter, new ActCenWndParam { m_ActType = 13 }, UIFlag.ui_world);
            Request(GameMsgType.MSG_C2S_GetAllActivitiesInfo);
            Frame();
            // Closed activities are an empty header each (the exchange seal its type byte), the
            // fresher reward closed and empty; the mall share has two tiers of 50 money.
            Reply(GameMsgType.MSG_S2C_GetAllActivitiesInfoSuc, LogicNet.Zeros(5 * 11), b =>
            {
                b.PutByte(13); b.PutString("share"); b.PutInt(0); b.PutBool(true); b.PutBool(false); b.PutString("");
                b.PutBool(true); b.PutBool(false); b.PutUInt(0); b.PutUInt(0); b.PutString("Share");
                b.PutString(new string('a', 60)); b.PutString("share"); b.PutUShort(2);
                for (int tier = 0; tier < 2; tier++)
                {
                    b.PutUShort(0); b.PutInt(50); b.PutInt(0);
                }
            }, LogicNet.Zeros(4 * 11 + 11 + 1 + 11 + 11 + 22 + 14));
            try
            {
                Assert.Equal(13, Request(GameMsgType.MSG_C2S_ReadActivity).GetByte());
                ShareUI_MallRewardItem[] rows = UIMgr.GetUIWnd(UIFlag.ui_activitycenter).GetComponentsInChildren<ShareUI_MallRewardItem>();
                Assert.Equal(2, rows.Length);
                Assert.Equal(-2f, rows[0].transform.localPosition.y);
            }
            finally
            {
                AllActivityData.m_AllActList.Clear();
                Object.DestroyImmediate(start);
                GlobalValue.s_UIFont = null;
            }
        }
    }
}
