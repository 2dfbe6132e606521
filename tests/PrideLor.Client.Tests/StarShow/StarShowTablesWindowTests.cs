/*
 * Runs the star show window against the shipped tables, which LoadRequiredResource loads. It
 * checks what the agent, announcement and headline tabs show from those tables and what they send.
 * OpenStarShow builds the state every test needs and must run first. OpenAgent then opens the
 * agent tab by answering its info request. Each test wraps its steps in try/finally, so Close
 * clears the main player and StarShowData even when an assertion fails. The expected honours,
 * titles and action names come from the tables, not from this code.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.StarShow
{
    /// <summary>
    /// The star show window on the shipped tables (starshow.bytes, starshowfan.bytes), which the
    /// login screen's required tables load: the agent's level 1 to 2, the gift 40001, the
    /// announcement 1 and the fans' praise actions.
    /// </summary>
    public class StarShowTablesWindowTests : WindowTestBase
    {
        /// <summary>
        /// The path of the agent tab, used as the prefix for its controls.
        /// </summary>
        private const string Agent = "m_Tables[1]";

        /// <summary>
        /// The tables loaded, the player at star show level 1 with five gifts 40001 in the bag,
        /// and the star show window open on its headline tab.
        /// </summary>
        private static void OpenStarShow()
        {
            // The required tables are loaded before anything else, so the window can read them
            // when it opens.
            Steps.Ticking(ClientResourcesMgr.LoadRequiredResource());
            // The gift's item info is registered by hand under type 40001. This is the type the
            // gift test expects in the send request.
            CItemInfo gift = new CItemInfo { m_nType = 40001, m_strName = "Rose", m_anType = new byte[] { 2, 10, 0 } };
            StaticData.ItemDataMgr.AddItemInfo(gift);
            CItemBase roses = CItemBase.CreateItem(gift);
            roses.m_nCount = 5;
            CommonLogicData.MainPlayer = PlayerManager.CreateLogic(new BriefAttr() { m_nRoleID = 1001, m_strRoleName = "Tester" });
            // Five roses go into slot 1 of the expandable bag column, which is where the gift list
            // finds them.
            CommonLogicData.MainPlayer.RoleItem.RefreshItem((ushort)Item_Column.ItemBagColumn_Expandable, 1, roses);
            // The sync's first byte sets the model level to 1 before the window opens. Its third
            // field sets the game time.
            Reply(GameMsgType.MSG_S2C_StarShow_SyncRoleData, b => b.PutByte(1), b => b.PutUInt(0), b => b.PutUInt(1700000000));
            UIMgr.ShowUISync(UIFlag.ui_starshow, new StarShowParam { m_IsShowScene = true });
            Frame();
        }

        /// <summary>The agent's tab, answered with favour 10 and one finished announcement.</summary>
        private void OpenAgent()
        {
            // Tapping the second tab sends the agent info request, which is read before the reply
            // is given.
            Tap(UIFlag.ui_starshow, "m_Tabs[1]", "OnClick");
            Request(GameMsgType.MSG_C2S_StarShow_GetAgentInfo);
            // The finished announcement in this reply is what makes level 2's single condition
            // read 1/1 in the level-up test.
            Reply(GameMsgType.MSG_S2C_StarShow_GetAgentInfoRes, b => b.PutByte(1), b => b.PutBool(false), b => b.PutByte(0), b => b.PutByte(10),
                b => b.PutByte(50), b => b.PutUShort(1), b => b.PutInt(1), b => b.PutUShort(0));
        }

        /// <summary>
        /// Resets the static state these tests leave behind: the main player and all star show
        /// data.
        /// </summary>
        private static void Close()
        {
            CommonLogicData.MainPlayer = null;
            StarShowData.ClearAllData();
        }

        // The level-up shows level 2's honour and its one condition, met, and asks for it.
        [Fact]
        public void TheAgentsLevelUpShowsTheNextLevelAndAsksForIt()
        {
            OpenStarShow();
            try
            {
                OpenAgent();
                // Newcomer is the table's honour for level 1, the level the sync in OpenStarShow
                // set.
                Assert.Equal("Newcomer", Part<UILabel>(UIFlag.ui_starshow, Agent + "/m_LblHonour").text);
                Tap(UIFlag.ui_starshow, Agent, "OnClickLevelUp");
                // The level-up panel shows the next level, 1 + 1 = 2, with that level's honour and
                // condition from the table.
                Assert.Equal("2", Part<UILabel>(UIFlag.ui_starshow, Agent + "/m_LevelUpCtrl/m_LblLevel").text);
                Assert.Equal("Rising Star", Part<UILabel>(UIFlag.ui_starshow, Agent + "/m_LevelUpCtrl/m_LblHonour").text);
                Assert.Equal("1/1", Part<UILabel>(UIFlag.ui_starshow, Agent + "/m_LevelUpCtrl/m_ConditionArr[0]/m_LblValue").text);
                // The button is enabled because the condition is met, so the tap below sends the
                // upgrade request.
                Assert.True(Part<UIImageButton>(UIFlag.ui_starshow, Agent + "/m_LevelUpCtrl/m_BtnLevelUp").isEnabled);
                Tap(UIFlag.ui_starshow, Agent + "/m_LevelUpCtrl", "OnClickLevelUp");
                Request(GameMsgType.MSG_C2S_StarShow_ModelUpgrade);
            }
            finally
            {
                Close();
            }
        }

        // The gift list holds the bag's gift of the table, and a ticked gift is given.
        [Fact]
        public void AGiftOfTheTableIsListedAndGiven()
        {
            OpenStarShow();
            try
            {
                OpenAgent();
                Tap(UIFlag.ui_starshow, Agent, "OnClickPresent");
                // A frame lets the present list build its rows from the bag.
                Frame();
                StarShowPresentItem row = Part<StarShowPresentCtrl>(UIFlag.ui_starshow, Agent + "/m_PresentCtrl").GetComponentInChildren<StarShowPresentItem>();
                Assert.Equal("Rose", row.transform.Find("m_Item/m_NameLabel").GetComponent<UILabel>().text);
                // The row is ticked first; OnClickAll then sends every ticked gift.
                row.SendMessage("OnCheckItem", true);
                Tap(UIFlag.ui_starshow, Agent + "/m_PresentCtrl", "OnClickAll");
                NetReadBuffer request = Request(GameMsgType.MSG_C2S_StarShow_SendGift);
                // The request's first field, 1, comes before the gift type 40001.
                Assert.Equal(1, request.GetUShort());
                Assert.Equal(40001u, request.GetUInt());
            }
            finally
            {
                Close();
            }
        }

        // An official announcement shows the title the table gives its id.
        [Fact]
        public void AnAnnouncementShowsItsTitle()
        {
            OpenStarShow();
            try
            {
                // Opening the third tab and passing a frame sends the announcement request read
                // next.
                Tap(UIFlag.ui_starshow, "m_Tabs[2]", "OnClick");
                Frame();
                Request(GameMsgType.MSG_C2S_StarShow_GetAnnouncements);
                // LogicNet.Zeros(30) writes thirty zero bytes for the fields this test leaves
                // unset. The field order must still match the reply's read order.
                Reply(GameMsgType.MSG_S2C_StarShow_AnnouncementsList, b => b.PutBool(false), b => b.PutBool(true), b => b.PutUShort(0), b => b.PutByte(0),
                    b => b.PutByte(3), b => b.PutUInt(0), b => b.PutUShort(1), b => b.PutUShort(1), b => b.PutUShort(1), b => b.PutByte((byte)StarShowAnnType.Normal),
                    b => b.PutBool(false), LogicNet.Zeros(30), b => b.PutInt(600), b => b.PutUShort(0), b => b.PutUShort(0));
                // The announcement row is searched for under the third table, where this tab's
                // content lives.
                StarShowOfficeAnnounceItem row = Part<Transform>(UIFlag.ui_starshow, "m_Tables[2]").GetComponentInChildren<StarShowOfficeAnnounceItem>();
                Assert.Equal("Morning Show", row.transform.Find("m_lbTitleArr[1]").GetComponent<UILabel>().text);
            }
            finally
            {
                Close();
            }
        }

        // The signed-up player's interaction lists the table's praise actions, and the one chosen
        // is sent as the window closes.
        [Fact]
        public void TheFanInteractionListsItsActionsAndSendsTheChosenOne()
        {
            OpenStarShow();
            try
            {
                Tap(UIFlag.ui_starshow, "m_Tabs[0]", "OnClick");
                Frame();
                // The sign-up tap sends the sign-up info request. After its reply, the window asks
                // for idols and a photo, and these are read in that order.
                Tap(UIFlag.ui_starshow, "m_Tables[0]", "OnClickSignUp");
                Request(GameMsgType.MSG_C2S_StarShow_GetSignUpInfo);
                Reply(GameMsgType.MSG_S2C_StarShow_GetSignUpInfoRes, b => b.PutString("Star"), b => b.PutBool(true), LogicNet.Zeros(51),
                    b => b.PutUShort(3), b => b.PutUShort(0), b => b.PutUShort(0), b => b.PutUShort(0));
                Request(GameMsgType.MSG_C2S_StarShow_GetIdols);
                Request(GameMsgType.MSG_C2S_GetPhotoInfoReq);
                string sign = "m_Tables[0]/m_SignUICtrl";
                // Setting the interaction switch on with true opens the action list. A frame then
                // builds one row per praise action in the table.
                Part<Transform>(UIFlag.ui_starshow, sign + "/mStarShowSwitch").SendMessage("OnClickInteractionBtn", true);
                Frame();
                StarShowSignUI_InteractionItem[] rows = Part<Transform>(UIFlag.ui_starshow, sign + "/mStarShowInteractionInfo").GetComponentsInChildren<StarShowSignUI_InteractionItem>();
                Assert.Equal(new[] { "Wave", "Bow" }, System.Array.ConvertAll(rows, r => r.transform.Find("mActionNameLabel").GetComponent<UILabel>().text));
                // Selecting the first row and then closing the list sends the selection. The
                // request holds the UShort 1 and then the byte 1.
                rows[0].SendMessage("OnClickSelectBtn");
                Tap(UIFlag.ui_starshow, sign + "/mStarShowInteractionInfo", "OnClickClose");
                NetReadBuffer select = Request(GameMsgType.MSG_C2S_StarShow_SelectActions);
                Assert.Equal(1, select.GetUShort());
                Assert.Equal(1, select.GetByte());
            }
            finally
            {
                Close();
            }
        }
    }
}
