using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.LWStar
{
    public class UILWStar_TitleClothTests : WindowTestBase
    {
        /// <summary>
        /// The star table loaded as the login screen loads it, the items it names as the server's
        /// item table gives them, and the player (a boy) holding 20 star medals at that charm level.
        /// </summary>
        internal static PlayerBase StarPlayer(byte charmLevel)
        {
            Steps.Ticking(ClientResourcesMgr.LoadRequiredResource());
            foreach ((uint id, string name) in new[] { (30101u, "Star Medal"), (10201u, "Star Jacket"), (10202u, "Star Trousers") })
            {
                StaticData.ItemDataMgr.AddItemInfo(new CItemInfo { m_nType = id, m_strName = name });
            }
            PlayerBase player = PlayerManager.CreateLogic(new BriefAttr() { m_nRoleID = 1001, m_strRoleName = "Tester", m_bIsBoy = true });
            CommonLogicData.MainPlayer = player;
            NetWriteBuffer bag = LogicNet.Body(b => b.PutUShort(1), b => b.PutUShort(5), b => b.PutUShort(0), b => b.PutUInt(30101), b => b.PutUShort(20), b => b.PutInt(-1));
            player.RoleItem.SerializeItem(new NetReadBuffer(bag.ToArray()));
            Reply(GameMsgType.MSG_S2C_LWStar_SyncCharmInfoRes, b => b.PutByte(charmLevel), b => b.PutInt(charmLevel * 50));
            return player;
        }

        /// <summary>The star's hall as its scene shows it: on the event book, which asks for its privileges.</summary>
        internal UIWnd ShowHall()
        {
            UIMgr.ShowUISync(UIFlag.ui_lwstar, new LWStarParam(true, false, UIFlag.none));
            Request(GameMsgType.MSG_C2S_Affair);
            return UIMgr.GetUIWnd(UIFlag.ui_lwstar);
        }

        // The hall on the title suit's tab, its clothes asked for and answered (none exchanged, no
        // discount): the tab's grid of clothes.
        private Transform ShowTitleClothTab()
        {
            UIWnd star = ShowHall();
            Tap(UIFlag.ui_lwstar, "mTabItemArr[1]", "OnClick");
            Request(GameMsgType.MSG_C2S_LWStar_GetExchangeClothReq);
            Frame();
            Reply(GameMsgType.MSG_S2C_LWStar_GetExchangeClothRes, b => b.PutBool(false), b => b.PutUShort(0), LogicNet.Zeros(12), b => b.PutUShort(0));
            return star.transform.Find("mTabUIDic/m_KVList[1]/m_Value/mGrid");
        }

        // The title suit's tab of a new player (charm level 0) lists the suit's clothes of the
        // player's sex from the shipped table; at the clothes' charm level, an exchange the medals
        // do not pay for is refused, sending nothing, and one they pay for asks and sends its index.
        [Fact]
        public void TheTitleSuitsClothesAreListedAndTooFewMedalsAreRefused()
        {
            PlayerBase player = StarPlayer(0);
            GameObject tipsBox = Placeholder.SceneObject("TipsBox", typeof(TipsBoxControl));
            try
            {
                UILWStar_TitleClothItem[] rows = ShowTitleClothTab().GetComponentsInChildren<UILWStar_TitleClothItem>();
                Assert.Equal(new[] { "Star Jacket", "Star Trousers" }, System.Array.ConvertAll(rows, r => r.transform.Find("mGlobGoods/m_NameLabel").GetComponent<UILabel>().text));
                Reply(GameMsgType.MSG_S2C_LWStar_SyncCharmInfoRes, b => b.PutByte(1), b => b.PutInt(50));

                rows[1].SendMessage("OnClickExchangeBtn");
                Assert.Equal("LWStar_ExchangeCloth_ExchangeNotEnoughTips 50 Star Medal Star Trousers", tipsBox.transform.Find("m_LabelContent").GetComponent<UILabel>().text);
                tipsBox.SendMessage("OnClickYes");
                rows[0].SendMessage("OnClickExchangeBtn");
                Assert.Equal("LWStar_ExchangeCloth_ExchangeEnoughTips 15 Star Medal Star Jacket", tipsBox.transform.Find("m_LabelContent").GetComponent<UILabel>().text);
                tipsBox.SendMessage("OnClickYes");
                Assert.Equal(1, Request(GameMsgType.MSG_C2S_LWStar_ExchangeReq).GetUShort());
            }
            finally
            {
                Reply(GameMsgType.MSG_S2C_LWStar_SyncCharmInfoRes, b => b.PutByte(0), b => b.PutInt(0));
                Object.DestroyImmediate(tipsBox);
                Object.DestroyImmediate(player.gameObject);
            }
        }

        // A cloth's pop list tells its row the choice: the 7-day one shows its price and its
        // exchange sends its own index id.
        [Fact]
        public void TheSevenDayChoiceShowsItsPriceAndExchangesItsIndex()
        {
            PlayerBase player = StarPlayer(1);
            GameObject tipsBox = Placeholder.SceneObject("TipsBox", typeof(TipsBoxControl));
            try
            {
                Transform grid = ShowTitleClothTab();
                Frame();
                Transform jacket = grid.GetComponentInChildren<UILWStar_TitleClothItem>().transform;

                jacket.GetComponentsInChildren<PopListItem>()[1].SendMessage("OnClickOption");
                Assert.Equal("5", jacket.Find("mLableMedal").GetComponent<UILabel>().text);
                jacket.SendMessage("OnClickExchangeBtn");
                tipsBox.SendMessage("OnClickYes");
                Assert.Equal(2, Request(GameMsgType.MSG_C2S_LWStar_ExchangeReq).GetUShort());
            }
            finally
            {
                Reply(GameMsgType.MSG_S2C_LWStar_SyncCharmInfoRes, b => b.PutByte(0), b => b.PutInt(0));
                Object.DestroyImmediate(tipsBox);
                Object.DestroyImmediate(player.gameObject);
            }
        }
    }
}
