/*
 * Drives the cloth decompose window over a WindowServer that records the requests the window sends
 * and the tips it shows. The first test puts a body cloth in the bag and answers the config
 * request with one body entry. It then checks the bin: an empty choice shows a tip, and a ticked
 * row shows the confirm tip and sends the decompose request with a count and the cloth's type. The
 * second test switches the two tabs both ways. The logic is registered on its own observer so
 * delivered results reach the data; the observer, main player and data are reset in finally.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.ClothDecompose;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.ClothDecompose
{
    public class ClothDecomposeWindowTests : PlaceholderWindowTestBase
    {
        // Opened from the bag, the window's decompose tab asks for its config and lists the
        // bag's clothes that have one; the bin refuses an empty choice and decomposes a ticked
        // cloth once the box is answered.
        [Fact]
        public void TheDecomposeTabListsTheBagsClothesAndDecomposesTheTickedOnes()
        {
            NetMsgObserver observer = new NetMsgObserver();
            ClothDecomposeLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            ClothDecomposeData.ClearData();
            CItemInfo info = new CItemInfo
            {
                m_nType = 6201,
                m_anType = new byte[] { (byte)ItemClass_Type.ItemClassType_Equip, (byte)ItemEquip_Type.ItemEquipType_Cloth, (byte)ItemCloth_Type.ItemCloth_Type_Body },
            };
            StaticData.ItemDataMgr.AddItemInfo(info);
            CItemBase cloth = CItemBase.CreateItem(info);
            cloth.m_nMatune = -1;
            PlayerBase player = new GameObject("main").AddComponent<PlayerBase>();
            player.RoleItem = new PlayerItem();
            player.RoleItem.RefreshItem((ushort)Item_Column.ItemBagColumn_ClothCapsule, 0, cloth);
            CommonLogicData.MainPlayer = player;
            try
            {
                using (WindowServer server = new WindowServer())
                {
                    UIMgr.ShowUISync(UIFlag.ui_clothdecompose, UIFlag.ui_itembag, null, UIFlag.ui_itembag);
                    // Next takes the config request the window sent on opening; the answer is
                    // delivered only after a tick.
                    server.Next(GameMsgType.MSG_C2S_GetClothDecomposeInfo);
                    Engine.Tick(0.03f);
                    // One config row: a leading int, the body part the bag's cloth matches, and
                    // two zero counts.
                    LogicNet.Deliver(GameMsgType.MSG_S2C_GetClothDecomposeInfoResult, LogicNet.Body(b => b.PutUShort(1), b => b.PutInt(0),
                        b => b.PutInt((int)ItemCloth_Type.ItemCloth_Type_Body), b => b.PutUShort(0), b => b.PutUShort(0)));
                    UIWnd wnd = UIMgr.GetUIWnd(UIFlag.ui_clothdecompose);
                    Engine.Tick(0.03f);
                    UIClothDecomposeItem row = wnd.GetComponentInChildren<UIClothDecomposeItem>();
                    GameObject bin = TestWindows.Part(wnd, "m_Grids[0]");

                    // Two taps with nothing ticked; the tip read afterwards must be the
                    // empty-choice one.
                    bin.SendMessage("OnClickBin");
                    bin.SendMessage("OnClickBin");
                    Assert.Equal("ClothDecompose_EmptyCounts", server.Tip());
                    // Ticking the row makes the next bin tap show the confirmation with effect
                    // level 0 and count 1.
                    row.SendMessage("OnClick");
                    bin.SendMessage("OnClickBin");
                    Assert.Equal("ClothDecompose_Tips ClothEffectLevel_0 1 ", server.Tip());
                    NetReadBuffer decompose = server.Next(GameMsgType.MSG_C2S_ClothDecompose);
                    // The request lists one cloth by its item type, 6201.
                    Assert.Equal(1, decompose.GetUShort());
                    Assert.Equal(6201u, decompose.GetUInt());
                }
            }
            finally
            {
                observer.Disable();
                CommonLogicData.MainPlayer = null;
                Object.DestroyImmediate(player.gameObject);
                ClothDecomposeData.ClearData();
            }
        }

        // The window's tabs are one radio group: the compose tab shows its list in place of the
        // decompose list and back, and a tap on the checked tab keeps it.
        [Fact]
        public void TheTabsSwitchBothWaysEachShowingItsOwnList()
        {
            using (WindowServer server = new WindowServer())
            {
                UIMgr.ShowUISync(UIFlag.ui_clothdecompose, UIFlag.ui_itembag, null, UIFlag.ui_itembag);
                UIWnd wnd = UIMgr.GetUIWnd(UIFlag.ui_clothdecompose);
                // One tick lets the window build both grids before they are looked up.
                Engine.Tick(0.03f);
                GameObject decompose = TestWindows.Part(wnd, "m_Grids[0]");
                GameObject compose = TestWindows.Part(wnd, "m_Grids[1]");

                // The compose tab must hide the decompose grid and show only its own.
                TestWindows.Part(wnd, "m_CheckTab[1]").SendMessage("OnClick");
                Assert.Equal((false, true), (decompose.activeSelf, compose.activeSelf));
                TestWindows.Part(wnd, "m_CheckTab[0]").SendMessage("OnClick");
                // Tapping the already checked tab a second time must keep the decompose grid shown
                // rather than toggle it off.
                TestWindows.Part(wnd, "m_CheckTab[0]").SendMessage("OnClick");
                Assert.Equal((true, false), (decompose.activeSelf, compose.activeSelf));
            }
            ClothDecomposeData.ClearData();
        }
    }
}
