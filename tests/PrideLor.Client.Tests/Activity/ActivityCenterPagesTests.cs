using System;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.Activity
{
    public class ActivityCenterPagesTests : WindowTestBase
    {
        /// <summary>The header of an open activity: its type and picture, weight 0, not hot.</summary>
        private static Action<NetWriteBuffer> Open(byte type, string picture)
        {
            return b => { b.PutByte(type); b.PutString(picture); b.PutInt(0); b.PutBool(true); b.PutBool(false); b.PutString(""); };
        }

        /// <summary>An activity's times (noons, UTC: 2023-11-15 and 2027-01-15), title and text.</summary>
        private static Action<NetWriteBuffer> Text(string title, string content)
        {
            return b => { b.PutUInt(1700049600); b.PutUInt(1800014400); b.PutString(title); b.PutString(content); };
        }

        /// <summary>
        /// Opens the centre on the activity type and answers its list request with the body; the
        /// activity shown is marked read.
        /// </summary>
        private UnityEngine.Transform Centre(byte type, params Action<NetWriteBuffer>[] list)
        {
            UIMgr.ShowUISync(UIFlag.ui_activitycenter, new ActCenWndParam { m_ActType = type }, UIFlag.ui_world);
            Request(GameMsgType.MSG_C2S_GetAllActivitiesInfo);
            Frame();
            Reply(GameMsgType.MSG_S2C_GetAllActivitiesInfoSuc, list);
            Frame();
            Assert.Equal(type, Request(GameMsgType.MSG_C2S_ReadActivity).GetByte());
            return UIMgr.GetUIWnd(UIFlag.ui_activitycenter).transform;
        }

        [Fact]
        public void TheHourlyOnlinePlainTextAndStudioSharePagesShowTheirTitleTextAndTimes()
        {
            // Closed activities are an empty header each (the exchange seal its type byte), the
            // fresher reward closed and empty.
            UnityEngine.Transform centre = Centre(3, LogicNet.Zeros(2 * 11), Open(3, "hourly"), Text("Hourly", "Online"),
                Open(4, "notice"), Text("Notice", "News"), LogicNet.Zeros(2 * 11), Open(14, "studio"), b => b.PutBool(true),
                Text("Studio", "Share"), LogicNet.Zeros(8 * 11 + 1 + 14));
            try
            {
                Assert.Equal("Hourly", Part<UILabel>(UIFlag.ui_activitycenter, "m_HourlyOnline/m_ActiveText/m_ActiveTitle").text);
                // The time's tip, which the table lacks, shows its key and the days sent.
                Assert.Equal("ChargeReward_AcitveTime  2023-11-15 2027-01-15", Part<UILabel>(UIFlag.ui_activitycenter, "m_HourlyOnline/m_ActiveText/m_ActiveTime").text);
                ActivityItem[] rows = centre.GetComponentsInChildren<ActivityItem>();
                rows[1].gameObject.SendMessage("OnClick");
                Assert.Equal("News", Part<UILabel>(UIFlag.ui_activitycenter, "m_PlainText/m_ActiveText/m_ActiveContent").text);
                rows[2].gameObject.SendMessage("OnClick");
                Assert.Equal("Studio", Part<UILabel>(UIFlag.ui_activitycenter, "m_StudioShare/m_ActiveText/m_ActiveTitle").text);
                Assert.True(AllActivityData.m_StudioShareActivitiInfo.m_IsOpenShare);
            }
            finally
            {
                AllActivityData.m_AllActList.Clear();
            }
        }

        [Fact]
        public void ASpendForMedalClaimsSuccessShowsItsTierTakenAtOnce()
        {
            // Spent 200: the tier of 100 can be taken, the tier of 500 not yet.
            Action<NetWriteBuffer> tiers = b =>
            {
                b.PutByte(0); b.PutInt(200); b.PutUShort(2);
                b.PutByte(1); b.PutInt(100); b.PutUShort(0); b.PutBool(false);
                b.PutByte(2); b.PutInt(500); b.PutUShort(0); b.PutBool(false);
            };
            Centre(16, LogicNet.Zeros(7 * 11), Open(16, "medal"), Text("Medal", "Spend"), tiers, LogicNet.Zeros(7 * 11 + 1 + 14));
            try
            {
                string row = "m_MedalUseMoney/m_Parent/ActivityUI_RewardLevItem(Clone)";
                Assert.True(Part<UIImageButton>(UIFlag.ui_activitycenter, row + "/m_GetRewardBtn").isEnabled);
                Part<ActivityUI_RewardLevItem>(UIFlag.ui_activitycenter, row).SendMessage("OnClickGetBtn");
                Assert.Equal(1, Request(GameMsgType.MSG_C2S_GetCumulativeSpendForMedalReward).GetByte());

                Reply(GameMsgType.MSG_S2C_GetCumulativeSpendForMedalRewardSuc, b => b.PutByte(1));
                Assert.False(Part<UIImageButton>(UIFlag.ui_activitycenter, row + "/m_GetRewardBtn").isEnabled);
            }
            finally
            {
                AllActivityData.m_AllActList.Clear();
            }
        }
    }
}
