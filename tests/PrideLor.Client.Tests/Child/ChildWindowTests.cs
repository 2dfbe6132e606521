/*
 * Exercises child windows end to end through the window test base. Tapping the child home's shop
 * button must request mall goods of category 5, and the shop must then show one row per good in
 * the reply. A child prop tapped in the child bag and confirmed in the tips box must send a
 * use-item request naming its column and slot. Each test sets up shared static state (main player,
 * marriage flag, registered item infos, child data) and resets it at its end.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Child;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Child
{
    public class ChildWindowTests : WindowTestBase
    {
        /// <summary>
        /// Writes one mall good in the layout the goods reply is read with: the id, pay type MB, 20
        /// zero bytes, 100, 6 zeros, 1, 30 zeros and a closing 1. The widths must match the reader
        /// exactly, or every following good is misread.
        /// </summary>
        private static void Good(NetWriteBuffer b, uint id)
        {
            b.PutUInt(id);
            b.PutByte((byte)Pay_Type.MB);
            LogicNet.Zeros(20)(b);
            b.PutByte(100);
            LogicNet.Zeros(6)(b);
            b.PutByte(1);
            LogicNet.Zeros(30)(b);
            b.PutByte(1);
        }

        [Fact]
        public void TheChildShopListsTheChildGoodsOfTheAnswerToItsRequest()
        {
            // Two male child suits are registered so the shop can resolve the goods named in the
            // reply.
            foreach (uint id in new uint[] { 960001, 960002 })
            {
                StaticData.ItemDataMgr.AddItemInfo(new CItemInfo
                {
                    m_nType = id,
                    m_strName = "Child" + id,
                    m_SexNeed = Sex_Type.Male,
                    m_anType = new byte[] { (byte)ItemClass_Type.ItemClassType_Equip, (byte)ItemEquip_Type.ItemEquipType_Child, (byte)ChildItemType.ItemType_Suit },
                });
            }
            // Home info with one child, so the child home has a child to show before its shop
            // button is tapped.
            Reply(GameMsgType.MSG_S2C_GetHomeInfoRes, b => b.PutUShort(1), b => b.PutUInt(1001), b => b.PutUInt(7001), b => b.PutUInt(0),
                b => b.PutString("Kid"), b => b.PutBool(true), b => b.PutUShort(1), LogicNet.Zeros(6));
            UIMgr.ShowUISync(UIFlag.ui_childhome, null);
            Frame();
            Tap(UIFlag.ui_childhome, "", "OnClickChildShop");
            // The first byte of the goods request is the category, and the reply below echoes the
            // same 5.
            Assert.Equal((byte)5, Request(GameMsgType.MSG_C2S_MALL_GETGOODS).GetByte());
            Reply(GameMsgType.MSG_S2C_MALL_GETGOODSRESULT, b => b.PutByte(5), b => b.PutUShort(2), b => Good(b, 960001), b => Good(b, 960002));
            Frame();
            // Rows are counted before the cleanup calls, and the assertion comes after them, so a
            // failing count still leaves the shop and home data reset.
            int rows = TestWindows.TickUntilShown(UIFlag.ui_childshop).GetComponentsInChildren<ChildShopItem>().Length;
            ChildShopData.DestroyData();
            ChildData.SerializeHomeInfo(null);
            Assert.Equal(2, rows);
        }

        // A child prop in the child bag's props column, tapped by a married player and confirmed,
        // is asked to be used from its column and slot.
        [Fact]
        public void AChildPropTappedInTheChildBagIsAskedToBeUsed()
        {
            CItemInfo info = new CItemInfo { m_nType = 960021, m_strName = "Toy",
                m_anType = new byte[] { (byte)ItemClass_Type.ItemClassType_Expendable, (byte)ItemExpendable_Type.ItemExpendableType_Child, 0 } };
            StaticData.ItemDataMgr.AddItemInfo(info);
            CommonLogicData.MainPlayer = new GameObject("main").AddComponent<NewPlayer>();
            CommonLogicData.MainPlayer.RoleAttr = new PlayerAttr();
            CommonLogicData.MainPlayer.RoleItem = new PlayerItem();
            // The toy goes in slot 2 of the child props column; the use request must echo both the
            // column and the slot.
            CommonLogicData.MainPlayer.RoleItem.RefreshItem((ushort)Item_Column.ItemBagColumn_ChildPorps, 2, CItemBase.CreateItem(info));
            // A tips box object is placed in the scene to receive the confirmation that OnClickYes
            // answers below.
            GameObject tipsBox = Placeholder.SceneObject("TipsBox", typeof(TipsBoxControl));
            // The player is marked married before the bag opens, since the prop is expected to be
            // usable only then.
            CoupleData.m_MyCoupleInfo.m_HasMarried = true;
            try
            {
                UIMgr.ShowUISync(UIFlag.ui_childbag, null);
                Frame();
                TestWindows.TickUntilShown(UIFlag.ui_childbag).GetComponentInChildren<ChildBag_Item>().SendMessage("OnClickItem");
                tipsBox.SendMessage("OnClickYes");
                NetReadBuffer use = Request(GameMsgType.MSG_C2S_UseItem);
                Assert.Equal((ushort)Item_Column.ItemBagColumn_ChildPorps, use.GetUShort());
                Assert.Equal(2, use.GetUShort());
            }
            finally
            {
                // The marriage flag is static and is cleared here so later tests see an unmarried
                // player.
                CoupleData.m_MyCoupleInfo.m_HasMarried = false;
                Object.DestroyImmediate(tipsBox);
                Object.DestroyImmediate(CommonLogicData.MainPlayer.gameObject);
                CommonLogicData.MainPlayer = null;
            }
        }
    }
}
