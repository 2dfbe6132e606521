using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.Announcement;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.Windows2
{
    public class ActivityWindowTests : WindowTestBase
    {
        [Fact]
        public void TheGiftCodePanelShowsTheCodeInfoAndSendsOnlyATypedCode()
        {
            AllActivityData.m_CDKeyInfo = new CDKeyActivityInfo { m_Title = "Gift codes", m_Content = "Type your code" };
            UIMgr.ShowUISync(UIFlag.ui_activity, null, UIFlag.ui_world);
            Assert.Equal("Gift codes", Part<UILabel>(UIFlag.ui_activity, "m_GiftExchange/m_ActiveTitle").text);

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
            Tap(UIFlag.ui_activity, "", "OnClickAnnounce");
            Assert.Equal("Hello", Part<UILabel>(UIFlag.ui_activity, "m_AnnounTab/m_Content").text);
            Assert.Equal(7, Request(GameMsgType.MSG_C2S_ReadAnnouncement).GetInt());
        }
    }
}
