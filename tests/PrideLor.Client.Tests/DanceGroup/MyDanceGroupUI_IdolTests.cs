using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.DanceGroup
{
    public class MyDanceGroupUI_IdolTests : WindowTestBase
    {
        private const string Idols = "m_IdolUIControl";

        /// <summary>
        /// The group window's idol tab, with the shipped star table loaded as the login screen
        /// loads it, once the server has given the favour of idol 2 (40, one heart).
        /// </summary>
        private MyDanceGroupUI_IdolItem[] ShowIdols()
        {
            Steps.Ticking(ClientResourcesMgr.LoadRequiredResource());
            UIMgr.ShowUISync(UIFlag.ui_mydancegroup, null);
            Request(GameMsgType.MSG_C2S_FAIRYLAND_CHECKISINRANK);
            Frame();
            UIMgr.GetUIWnd(UIFlag.ui_mydancegroup).SendMessage("OnClickIdolBtn", true);
            Request(GameMsgType.MSG_C2S_GetDanceGroupIdolInfo);
            Reply(GameMsgType.MSG_S2C_GetDanceGroupIdolInfoRes, b => b.PutUShort(1), b => { b.PutByte(2); b.PutInt(40); b.PutShort(1); b.PutShort(0); });
            Frame();
            return Part<Transform>(UIFlag.ui_mydancegroup, Idols + "/m_IdolGrid").GetComponentsInChildren<MyDanceGroupUI_IdolItem>();
        }

        // The idol page lists the table's two idols with their names and favour, the server's for
        // the one it names; a gift of flowers to the first, confirmed, reaches the server.
        [Fact]
        public void ThePageListsBothIdolsAndAGiftReachesTheServer()
        {
            StaticData.ItemDataMgr.AddItemInfo(new CItemInfo { m_nType = 31012, m_strName = "Flower" });
            GameObject tipsBox = Placeholder.SceneObject("TipsBox", typeof(TipsBoxControl));
            try
            {
                MyDanceGroupUI_IdolItem[] rows = ShowIdols();
                Assert.Equal(new[] { "Mia", "Leo" }, System.Array.ConvertAll(rows, r => r.transform.Find("m_LblName").GetComponent<UILabel>().text));
                Assert.Equal(new[] { "40/200", "0/150" }, System.Array.ConvertAll(rows, r => r.transform.Find("m_FavorInfo/m_LblLikeValue").GetComponent<UILabel>().text));

                rows[0].SendMessage("OnClickGiftBtn");
                Frame();
                Part<Transform>(UIFlag.ui_mydancegroup, Idols + "/m_IdolGift").GetComponentInChildren<MyDanceGroupUI_IdolGiftItem>().SendMessage("OnClickAddBtn");
                Part<UIInput>(UIFlag.ui_mydancegroup, Idols + "/m_IdolGift/m_ItemUse/m_InputLabel").text = "10";
                Tap(UIFlag.ui_mydancegroup, Idols + "/m_IdolGift/m_ItemUse", "OnConfirmClick");
                Assert.Equal("20", Part<UILabel>(UIFlag.ui_mydancegroup, Idols + "/m_IdolGift/m_LblGiftNum").text);
                Tap(UIFlag.ui_mydancegroup, Idols + "/m_IdolGift", "OnClickGiftBtn");
                tipsBox.SendMessage("OnClickYes");
                Assert.Equal(2, Request(GameMsgType.MSG_C2S_SendGiftToIdol).GetByte());
            }
            finally
            {
                Object.DestroyImmediate(tipsBox);
            }
        }

        // The idol page's help shows the shipped idol rules, which the page reads as it opens.
        [Fact]
        public void TheIdolsHelpShowsTheShippedRules()
        {
            ShowIdols();
            Frame();
            Tap(UIFlag.ui_mydancegroup, Idols, "OnClickHelpBtn");
            Assert.Equal("The idols' rules.", Part<UILabel>(UIFlag.ui_mydancegroup, Idols + "/m_HelpUI/m_LblHelpTips").text);
        }
    }
}
