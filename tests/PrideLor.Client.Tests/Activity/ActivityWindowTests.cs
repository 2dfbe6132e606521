/*
 * Drives the activity, welfare, recruit and activity-centre windows through the WindowTestBase
 * helpers. Windows are shown directly or opened by a server reply, handlers are tapped by message
 * name, and the requests the windows send are read back as buffers to check their fields. Reply
 * bodies are built from small writer actions applied in order, with Tier, Recharge and Spend
 * writing the repeated parts. The centre test clears the shared activity list in a finally block,
 * since its reply fills that static list for every later test.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.Announcement;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.Activity
{
    public class ActivityWindowTests : WindowTestBase
    {
        [Fact]
        public void TheGiftCodePanelShowsTheCodeInfoAndSendsOnlyATypedCode()
        {
            AllActivityData.m_CDKeyInfo = new CDKeyActivityInfo { m_Title = "Gift codes", m_Content = "Type your code" };
            UIMgr.ShowUISync(UIFlag.ui_activity, null, UIFlag.ui_world);
            Assert.Equal("Gift codes", Part<UILabel>(UIFlag.ui_activity, "m_GiftExchange/m_ActiveTitle").text);

            // This first tap, with the input still empty, is meant to send nothing. The ItemAward
            // request read below must carry the code typed afterwards.
            Tap(UIFlag.ui_activity, "m_GiftExchange", "OnClickConfirmBtn");
            Part<UIInput>(UIFlag.ui_activity, "m_GiftExchange/m_AwardCodeInput").text = "GIFT-1";
            Tap(UIFlag.ui_activity, "m_GiftExchange", "OnClickConfirmBtn");
            Assert.Equal("GIFT-1", Request(GameMsgType.MSG_C2S_ItemAward).GetPerfixString());
        }

        [Fact]
        public void TheAnnouncementTabShowsTheFirstAnnouncementAndMarksItRead()
        {
            AnnouncementData.ListAnnounce = new List<CAnnounceInfo>
            {
                new CAnnounceInfo { m_nIndex = 1, m_nAnnounceID = 7, m_strAnnounceTitle = "News", m_strAnnounceContent = "Hello" },
            };
            UIMgr.ShowUISync(UIFlag.ui_activity, null, UIFlag.ui_world);
            // An empty path taps the handler on the window's root. The read request must carry the
            // announcement's id, 7, not its index, 1.
            Tap(UIFlag.ui_activity, "", "OnClickAnnounce");
            Assert.Equal("Hello", Part<UILabel>(UIFlag.ui_activity, "m_AnnounTab/m_Content").text);
            Assert.Equal(7, Request(GameMsgType.MSG_C2S_ReadAnnouncement).GetInt());
        }

        /// <summary>
        /// Writes one tier: its flag byte, its level byte and its cumulation, then a fixed int of
        /// 100 and a zero ushort.
        /// </summary>
        private static Action<NetWriteBuffer> Tier(byte flag, byte level, int cumulation)
        {
            return b =>
            {
                b.PutByte(flag);
                b.PutByte(level);
                b.PutInt(cumulation);
                b.PutInt(100);
                b.PutUShort(0);
            };
        }

        [Fact]
        public void TheInvitersInfoOpensTheWindowAndOnlyATierWaitingToBeClaimedIsAskedFor()
        {
            // The ushort 2 comes right before the two Tier writers, and the window then builds
            // exactly two tier rows; the reply ends with an empty string.
            Reply(GameMsgType.MSG_S2C_GetInvitationInviterInfoSuc, b => b.PutString("INV42"), b => b.PutInt(3),
                b => b.PutString("Invite friends"), b => b.PutUShort(2), Tier(1, 1, 1), Tier(0, 2, 3), b => b.PutString(""));
            Frame();
            Assert.Equal("INV42", Part<UILabel>(UIFlag.ui_recruit, "m_CodeLabel").text);
            RecruitUI_RewardItem[] tiers = UIMgr.GetUIWnd(UIFlag.ui_recruit).GetComponentsInChildren<RecruitUI_RewardItem>();
            Assert.Equal(2, tiers.Length);

            // Both tiers are tapped, but the claim read back has level 2 as its second byte, from
            // the tier whose flag is 0. The flag-1 tier must send nothing, and the first byte is
            // read past unchecked.
            tiers[0].SendMessage("OnClickGet", tiers[0].gameObject);
            tiers[1].SendMessage("OnClickGet", tiers[1].gameObject);
            NetReadBuffer request = Request(GameMsgType.MSG_C2S_GetInvitationInviterReward);
            request.GetByte();
            Assert.Equal(2, request.GetByte());
        }

        [Fact]
        public void OnlyTheKindsThatAreOnAreListedAndTheInvitationRewardAsksForTheInvitersInfo()
        {
            AllActivityData.m_FresherRewardDataInfo.m_bIsOpen = false;
            UIMgr.ShowUISync(UIFlag.ui_welfare, null, UIFlag.ui_world);
            Frame();
            Assert.NotNull(Part<WelfareUI_Item>(UIFlag.ui_welfare, "m_Grid/InvitationCode"));
            Assert.Null(UIMgr.GetUIWnd(UIFlag.ui_welfare).transform.Find("m_Grid/SevenDaysGifts"));
            Assert.Null(UIMgr.GetUIWnd(UIFlag.ui_welfare).transform.Find("m_Grid/ReChargeCumulation"));

            // The tap must send the inviter-info request. The reply to it, here with a zero count
            // and no tiers, is what opens the recruit window.
            Tap(UIFlag.ui_welfare, "m_Grid/InvitationCode", "OnClick");
            Request(GameMsgType.MSG_C2S_GetInvitationInviterInfo);
            Reply(GameMsgType.MSG_S2C_GetInvitationInviterInfoSuc, b => b.PutString("INV7"), b => b.PutInt(0),
                b => b.PutString(""), b => b.PutUShort(0), b => b.PutString(""));
            Assert.True(UIMgr.IsUIShowing(UIFlag.ui_recruit));
        }

        /// <summary>The open recharge activity, a tier of 100 reached, then the closed activities before the spend.</summary>
        private static readonly Action<NetWriteBuffer> Recharge = b =>
        {
            // Type byte 1 and the name "recharge" are what the centre test checks: the row's
            // sprite shows the name and the first read request sends the type.
            b.PutByte(1); b.PutString("recharge"); b.PutInt(0); b.PutBool(true); b.PutBool(false); b.PutString("");
            b.PutUInt(0); b.PutUInt(0); b.PutString("Recharge"); b.PutString("Gifts"); b.PutInt(100);
            b.PutUShort(1); b.PutByte(1); b.PutInt(100); b.PutUShort(0); b.PutInt(0); b.PutInt(0); b.PutBool(false);
        };

        private static readonly Action<NetWriteBuffer> Spend = b =>
        {
            // Type byte 15 and the name "spend" are what the centre test reads back from its
            // second row and its second read request.
            b.PutByte(15); b.PutString("spend"); b.PutInt(0); b.PutBool(true); b.PutBool(false); b.PutString("");
            b.PutByte(1); b.PutInt(0); b.PutUShort(0);
        };

        [Fact]
        public void TheCentreListsItsActivitiesShowsTheOneAskedForAndAnotherFromItsRow()
        {
            // m_ActType 1 matches the Recharge block's type byte, so that page opens first and its
            // read request carries 1.
            UIMgr.ShowUISync(UIFlag.ui_activitycenter, new ActCenWndParam { m_ActType = 1 }, UIFlag.ui_world);
            Request(GameMsgType.MSG_C2S_GetAllActivitiesInfo);
            Frame();
            // Closed activities are an empty header each (the exchange seal its type byte), the
            // fresher reward closed and empty.
            Reply(GameMsgType.MSG_S2C_GetAllActivitiesInfoSuc, Recharge, LogicNet.Zeros(8 * 11), Spend, LogicNet.Zeros(11 + 1 + 11 + 11 + 22 + 14));
            // The zero runs are 8 × 11 = 88 bytes between the two open activities and 11 + 1 + 11
            // + 11 + 22 + 14 = 70 bytes after the spend. The rows must list only the two open
            // activities, in reply order.
            try
            {
                ActivityItem[] rows = UIMgr.GetUIWnd(UIFlag.ui_activitycenter).GetComponentsInChildren<ActivityItem>();
                Assert.Equal(new[] { "recharge", "spend" }, Array.ConvertAll(rows, r => r.transform.Find("m_Picture").GetComponent<UISprite>().spriteName));
                Assert.Equal("Recharge", Part<UILabel>(UIFlag.ui_activitycenter, "m_ChargeReward/m_ActiveText/m_ActiveTitle").text);
                Assert.Equal(1, Request(GameMsgType.MSG_C2S_ReadActivity).GetByte());
                // The reached tier's row, from the page's own row prefab, claims through the centre.
                Part<ActivityUI_RewardLevItem>(UIFlag.ui_activitycenter, "m_ChargeReward/m_Parent/ActivityUI_RewardLevItem(Clone)").SendMessage("OnClickGetBtn");
                Assert.Equal(1, Request(GameMsgType.MSG_C2S_GetCumulativeRechargeReward).GetByte());

                // Tapping the second row switches pages: the spend page shows, the recharge page
                // hides, and a second read request goes out with the spend's type, 15.
                rows[1].gameObject.SendMessage("OnClick");
                Assert.True(Part<ActivityUI_SpendRewardControl>(UIFlag.ui_activitycenter, "m_SpendReward").gameObject.activeSelf);
                Assert.False(Part<ActivityUI_ChargeRewardControl>(UIFlag.ui_activitycenter, "m_ChargeReward").gameObject.activeSelf);
                Assert.Equal(15, Request(GameMsgType.MSG_C2S_ReadActivity).GetByte());
            }
            finally
            {
                // Runs even when an assertion fails, because the reply filled this static list for
                // the whole test run.
                AllActivityData.m_AllActList.Clear();
            }
        }
    }
}
