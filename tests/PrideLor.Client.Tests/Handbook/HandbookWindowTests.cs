/*
 * Drives the mall search and the handbook's vehicle tab with the shipped tables loaded. The search
 * test names two clothes, fills the mall with them and sets a main player. It then checks the
 * attribute icons of the first group and that choosing an attribute leaves only the matching goods
 * in the mall grid. The vehicle test pages the tab's pop list and counts the vehicle rows each
 * choice shows. The main player is destroyed and unset in finally so it cannot carry into other
 * tests.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Handbook
{
    public class HandbookWindowTests : WindowTestBase
    {
        // The mall search's attribute filter lists the shipped handbook's group of two attributes;
        // choosing the first on the jackets' filter leaves the mall's jacket that has it, the
        // dress, and not the skirt.
        [Fact]
        public void TheSearchListsAGroupsAttributesAndChoosingOneFiltersTheGoods()
        {
            Steps.Ticking(ClientResourcesMgr.LoadRequiredResource());
            // The names given here are what the goods rows show as titles, so the final check can
            // tell the dress from the skirt.
            StaticData.ItemDataMgr.AddItemInfo(new CItemInfo { m_nType = 10001, m_strName = "Dress", m_anType = new byte[] { 1, 1, (byte)ItemCloth_Type.ItemCloth_Type_Body } });
            StaticData.ItemDataMgr.AddItemInfo(new CItemInfo { m_nType = 10002, m_strName = "Skirt", m_anType = new byte[] { 1, 1, (byte)ItemCloth_Type.ItemCloth_Type_Leg } });
            // The mall's goods message lists both items, which become the goods the search then
            // filters.
            LogicNet.Deliver(GameMsgType.MSG_S2C_MALL_GETGOODSRESULT, LogicNet.MallGoods(10001, 10002));
            // The mall window is shown only after a main player with empty attributes and items is
            // in place.
            CommonLogicData.MainPlayer = new GameObject("main").AddComponent<NewPlayer>();
            CommonLogicData.MainPlayer.RoleAttr = new PlayerAttr();
            CommonLogicData.MainPlayer.RoleItem = new PlayerItem();
            try
            {
                UIMgr.ShowUISync(UIFlag.ui_mall, UIFlag.ui_world, UIFlag.ui_world);
                Frame();
                Tap(UIFlag.ui_mall, "", "OnClick_SearchGoods");
                Frame();
                // Path to the rows of the first attribute group; [0] and [1] are its two
                // attributes.
                const string attrs = "m_PrefabSearchUI/m_Parent/SearchUI(Clone)/m_ListAttrChooseCtrl[0]/m_ListAttrItem";
                Assert.Equal("attr_cute", Part<UISprite>(UIFlag.ui_mall, attrs + "[0]/m_SpriteAttr").spriteName);
                Assert.Equal("attr_cool", Part<UISprite>(UIFlag.ui_mall, attrs + "[1]/m_SpriteAttr").spriteName);

                // The checkbox is set directly and the row's handler is then invoked, standing in
                // for a player's click.
                Part<UICheckbox>(UIFlag.ui_mall, attrs + "[0]/m_Checkbox").isChecked = true;
                Tap(UIFlag.ui_mall, attrs + "[0]", "OnChooseAttribute");
                Tap(UIFlag.ui_mall, "m_PrefabSearchUI/m_Parent/SearchUI(Clone)", "OnClickSearchAttribute");
                Frame();
                List<string> titles = new List<string>();
                // Collects the title of every goods row left in the grid after the attribute
                // search.
                foreach (MallGoodsItem item in Part<Transform>(UIFlag.ui_mall, "m_MallGoodsGrid").GetComponentsInChildren<MallGoodsItem>())
                {
                    titles.Add(item.transform.Find("m_labelTitle").GetComponent<UILabel>().text);
                }
                Assert.Equal(new[] { "Dress" }, titles);
            }
            finally
            {
                // Destroyed before being unset, since the reference is needed to reach its game
                // object.
                Object.DestroyImmediate(CommonLogicData.MainPlayer.gameObject);
                CommonLogicData.MainPlayer = null;
            }
        }

        // The vehicle tab's pop list offers the handbook's vehicle types, and a choice lists the
        // vehicles of its type: the shipped vehicle 50001 seats two, so it is a double's, not a
        // single's.
        [Fact]
        public void TheVehicleTabsChoiceListsTheVehiclesOfItsType()
        {
            Steps.Ticking(ClientResourcesMgr.LoadRequiredResource());
            UIMgr.ShowUISync(UIFlag.ui_handbook, UIFlag.ui_world, UIFlag.ui_world);
            Frame();
            Tap(UIFlag.ui_handbook, "", "OnClickVehicle");
            Frame();
            // Option 2 is expected to read "Double". Choosing option 1 is expected to list no
            // vehicles, and choosing option 2 exactly one.
            PopListItem[] options = Part<PopListPanel>(UIFlag.ui_handbook, "m_VehicleCtrl/mPopListPanel").GetComponentsInChildren<PopListItem>();
            Assert.Equal("Double", options[2].transform.Find("m_ItemLabel").GetComponent<UILabel>().text);
            options[1].SendMessage("OnClickOption");
            Frame();
            Assert.Empty(Part<Transform>(UIFlag.ui_handbook, "m_VehicleCtrl/mOverlapgrid").GetComponentsInChildren<HandbookUI_VehicleItem>());
            options[2].SendMessage("OnClickOption");
            Frame();
            Assert.Single(Part<Transform>(UIFlag.ui_handbook, "m_VehicleCtrl/mOverlapgrid").GetComponentsInChildren<HandbookUI_VehicleItem>());
        }
    }
}
