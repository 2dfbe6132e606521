/*
 * Checks two ways of reaching vehicle display. In the first, the amusement room's call button
 * opens the vehicle window listing an owned vehicle, and clicking that vehicle asks to ride it in
 * the amusement scene. In the second, the handbook's vehicle tab opens a full preview that tries
 * to load the vehicle's model. Both tests set CommonLogicData.MainPlayer and clear it in finally,
 * because that value is static. The second test captures console output so it can look for the
 * loader's error line.
 */
using System;
using System.IO;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Vehicle
{
    public class VehicleWindowTests : WindowTestBase
    {
        // The amusement room's vehicle control calls up the vehicle window for the park, where an
        // own vehicle is asked to be ridden there.
        [Fact]
        public void AnOwnVehicleIsAskedToBeRiddenInTheSceneAndTheRideClosesTheWindow()
        {
            // An item of type 7001, whose type bytes mark it as vehicle equipment, is registered
            // and placed at position 2 of a new bag's storage column, so the window has one owned
            // vehicle to list.
            CItemInfo info = new CItemInfo
            {
                m_nType = 7001,
                m_anType = new byte[] { (byte)ItemClass_Type.ItemClassType_Equip, (byte)ItemEquip_Type.ItemEquipType_Vehicle, 0 },
            };
            StaticData.ItemDataMgr.AddItemInfo(info);
            PlayerBase player = new GameObject("main").AddComponent<PlayerBase>();
            player.RoleItem = new PlayerItem();
            player.RoleItem.RefreshItem((ushort)Item_Column.ItemBagColumn_Storage, 2, CItemBase.CreateItem(info));
            CommonLogicData.MainPlayer = player;
            try
            {
                UIMgr.ShowUISync(UIFlag.ui_amusementroom, null);
                Request(GameMsgType.MSG_C2S_AmusementRecommendInteract);
                Tap(UIFlag.ui_amusementroom, "m_InteractMainCtrl/m_VehicleControl", "OnClickCallVehicleBtn");
                Frame();
                // A single vehicle fills a single page, so the label reads 1/1.
                Assert.Equal("1/1", Part<UILabel>(UIFlag.ui_vehicle, "m_PageLabel").text);
                VehicleUI_Item item = UIMgr.GetUIWnd(UIFlag.ui_vehicle).GetComponentInChildren<VehicleUI_Item>();
                item.SendMessage("OnClick", item.gameObject);
                // The click sends a pick-up refresh request first, then a use-vehicle request
                // carrying the item type and the amusement scene.
                Request(GameMsgType.MSG_C2S_PickUpItemRefreshInfo);
                NetReadBuffer request = Request(GameMsgType.MSG_C2S_RequestUseVehicle);
                Assert.Equal(7001u, request.GetUInt());
                Assert.Equal((ushort)SceneMove.Amusement, request.GetUShort());

                // A zero result byte in the reply closes the vehicle window.
                Reply(GameMsgType.MSG_S2C_RequestUseVehicleRes, b => b.PutByte(0));
                Assert.False(UIMgr.IsUIShowing(UIFlag.ui_vehicle));
            }
            finally
            {
                CommonLogicData.MainPlayer = null;
            }
        }

        // The handbook's vehicle tab shows the shipped vehicle in full: its preview asks for the
        // vehicle's model, whose art is missing, so the effect loader's load line names it.
        [Fact]
        public void TheHandbooksVehiclePreviewAsksForItsModel()
        {
            // Required resources load before any window is shown, and the main player is a
            // NewPlayer with attributes.
            Steps.Ticking(ClientResourcesMgr.LoadRequiredResource());
            CommonLogicData.MainPlayer = new GameObject("main").AddComponent<NewPlayer>();
            CommonLogicData.MainPlayer.RoleAttr = new PlayerAttr();
            StringWriter log = new StringWriter();
            TextWriter stdout = Console.Out;
            // Output is redirected so the log can be searched; finally restores it and destroys
            // the player's object.
            Console.SetOut(log);
            try
            {
                UIMgr.ShowUISync(UIFlag.ui_handbook, UIFlag.ui_world, UIFlag.ui_world);
                Frame();
                Tap(UIFlag.ui_handbook, "", "OnClickVehicle");
                Frame();
                Tap(UIFlag.ui_handbook, "m_VehicleCtrl/mOverlapgrid/UIOverlappedCellImp(Clone)/m_ItemMgr/m_SimpleGrid/HandbookUI_VehicleItem(Clone)", "OnClickFullBtn");
                // Runs the main logic so the preview's load happens before the log is checked.
                MainLogicScope.Run(2);
                Assert.Contains("EffectLoader Load Error! AssetName : vehicle_1.pre", log.ToString());
            }
            finally
            {
                Console.SetOut(stdout);
                UnityEngine.Object.DestroyImmediate(CommonLogicData.MainPlayer.gameObject);
                CommonLogicData.MainPlayer = null;
            }
        }
    }
}
