/*
 * Tests the compose tab of the cloth decompose window. A shared helper opens the window over the
 * bag, answers its opening requests and switches to the compose tab with a given refresh price.
 * One test lists a dress costing two seals and 100 MB and checks that the exchange detail marks
 * the seals short and disables exchange. The other checks that a free refresh opens exactly one
 * box. Both tests start from cleared decompose data and remove the main player they borrow.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.ClothDecompose;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Amusement;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.ClothDecompose
{
    public class ClothComposeWindowTests : WindowTestBase
    {
        // Opens the compose tab and answers its store info, a refresh costing the given money.
        private void OpenComposeTab(int refreshMoneyType, int refreshCost)
        {
            UIMgr.ShowUISync(UIFlag.ui_clothdecompose, UIFlag.ui_itembag, null, UIFlag.ui_itembag);
            // Each Request takes the request the previous step sent, so the order must follow the
            // window: decompose info on open, store info after the tab switch.
            Request(GameMsgType.MSG_C2S_GetClothDecomposeInfo);
            Frame();
            Tap(UIFlag.ui_clothdecompose, "m_CheckTab[1]", "OnClick");
            Request(GameMsgType.MSG_C2S_GetMysticalStoreInfo);
            Frame();
            // After a leading int comes one refresh row for count 1 with the given money type and
            // cost, the same layout the refresh-cost test in ClothDecomposeTests uses.
            Reply(GameMsgType.MSG_S2C_GetMysticalStoreInfoResult, b => b.PutInt(3), b => b.PutUShort(1), b => b.PutInt(1), b => b.PutInt(refreshMoneyType), b => b.PutInt(refreshCost));
        }

        // The compose tab's goods' detail lists its costs, and turns its exchange off where the
        // player has too few of the debris it takes (one seal of two), its 100 MB being paid.
        [Fact]
        public void TheComposeDetailRefusesTooFewDebris()
        {
            ClothDecomposeData.ClearData();
            // The shared player holds one seal, against the two the dress takes.
            PlayerBase player = AmusementWindowTests.MainPlayerWithSeal();
            // The player gets 1000 Pt before the tab opens; the detail's first cost line is
            // expected to read as enough.
            player.RoleAttr.Pt = 1000;
            StaticData.ItemDataMgr.AddItemInfo(new CItemInfo { m_nType = 10001, m_anType = new byte[] { 1, 1, (byte)ItemCloth_Type.ItemCloth_Type_Body } });
            try
            {
                OpenComposeTab(1, 10);
                // The dress for two seals and 100 MB.
                Reply(GameMsgType.MSG_S2C_SyncMysticalStoreInfo, b => b.PutUShort(1), b => b.PutInt(1), b => b.PutUInt(10001), b => b.PutUShort(1), b => b.PutInt(0),
                    b => b.PutUShort(1), b => b.PutUInt(30001), b => b.PutUShort(2), b => b.PutInt(0), b => b.PutUShort(0),
                    b => b.PutInt((int)Money_Type.MB), b => b.PutInt(100), LogicNet.Zeros(13), b => b.PutUInt(600), b => b.PutInt(0));
                Frame();
                // The exchange button on the listed item opens the detail under the compose grid,
                // which the paths below walk into.
                UIMgr.GetUIWnd(UIFlag.ui_clothdecompose).GetComponentInChildren<UIClothComposeItem>().SendMessage("OnClickExchangeBtn");
                string detail = "m_Grids[1]/m_PrefabExchangeDetial/m_Parent/ShopExchangeDetial(Clone)/";
                // Labels are checked only by prefix, so only the enough or short key matters, not
                // the counts that follow it.
                Assert.StartsWith("DanceGroup_ShopItemEnough", Part<UILabel>(UIFlag.ui_clothdecompose, detail + "m_ListLabelItemCount[0]").text);
                Assert.StartsWith("DanceGroup_ShopItemShort", Part<UILabel>(UIFlag.ui_clothdecompose, detail + "m_ListLabelItemCount[1]").text);
                Assert.False(Part<UIImageButton>(UIFlag.ui_clothdecompose, detail + "m_BtnExchange").isEnabled);
            }
            finally
            {
                CommonLogicData.MainPlayer = null;
                Object.DestroyImmediate(player.gameObject);
                ClothDecomposeData.ClearData();
            }
        }

        // A free refresh asks once, and not a second time for its money.
        [Fact]
        public void AFreeRefreshAsksOnce()
        {
            ClothDecomposeData.ClearData();
            PlayerBase player = AmusementWindowTests.MainPlayerWithSeal();
            try
            {
                OpenComposeTab((int)Money_Type.Free, 0);
                // Counts the boxes open before the tap: a free refresh adds one box and no second
                // box asking for money.
                int before = TestWindows.Boxes.Count;
                Tap(UIFlag.ui_clothdecompose, "m_Grids[1]", "OnClickRefreshButton");
                Assert.Equal(before + 1, TestWindows.Boxes.Count);
            }
            finally
            {
                CommonLogicData.MainPlayer = null;
                Object.DestroyImmediate(player.gameObject);
                ClothDecomposeData.ClearData();
            }
        }
    }
}
