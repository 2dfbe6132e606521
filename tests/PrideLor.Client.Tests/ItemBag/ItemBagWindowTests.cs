/*
 * Tests the bag window's paging when the last page empties. A PlayerBase with 19 seals in the
 * expendable column becomes the main player. The window is then shown and turned to its third
 * page. A batch refresh from the server then empties slot 18. The page label and the number of
 * grid items show that the bag moved to the new last page. The main player is reset in the finally
 * block.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.ItemBag
{
    /// <summary>The bag window (ui_itembag) as UIMgr shows it, on the placeholders.</summary>
    public class ItemBagWindowTests : WindowTestBase
    {
        // 19 seals at 9 a page fill three pages; the last seal used up while the third page shows
        // leaves two pages, and the bag shows the second, full, rather than an empty page.
        [Fact]
        public void AnItemGoneFromTheLastPageShowsTheNewLastPage()
        {
            PlayerBase player = new GameObject("main").AddComponent<PlayerBase>();
            player.RoleItem = new PlayerItem();
            player.RoleAttr = new PlayerAttr();
            for (int i = 0; i < 19; i++)
            {
                // Each seal gets its own type id, 30101 to 30119, and goes into slot i, so slots 0
                // to 18 are filled.
                CItemInfo info = new CItemInfo { m_nType = (uint)(30101 + i), m_strName = "Seal" + i, m_anType = new byte[] { 2, (byte)ItemExpendable_Type.ItemExpendableType_Seal, 0 } };
                StaticData.ItemDataMgr.AddItemInfo(info);
                player.RoleItem.RefreshItem((ushort)Item_Column.ItemBagColumn_Expandable, (ushort)i, CItemBase.CreateItem(info));
            }
            CommonLogicData.MainPlayer = player;
            try
            {
                UIMgr.ShowUISync(UIFlag.ui_itembag);
                Frame();
                // ShowPage takes a zero-based page, so 2 is the third page. It holds only slot 18,
                // since 19 = 9 + 9 + 1.
                Part<UIOverlappedGrid>(UIFlag.ui_itembag, "m_ItemBagGrid/m_ItemList/m_Grid").ShowPage(2);
                Frame();
                Assert.Equal("ItemBag_Page  3 3", Part<UILabel>(UIFlag.ui_itembag, "m_ItemBagGrid/m_ItemPage").text);

                // The refresh is a count of 1, the expendable column and slot 18, then zero item
                // fields, which leave that slot empty.
                Reply(GameMsgType.MSG_S2C_BatchRefreshItem, b => b.PutUShort(1), b => b.PutUShort((ushort)Item_Column.ItemBagColumn_Expandable),
                    b => b.PutUShort(18), b => b.PutUInt(0), b => b.PutUShort(0), b => b.PutInt(0));
                Frame();
                // Eighteen seals fill exactly two pages, so the bag moves to page 2 of 2 with all
                // 9 items rather than an empty third page.
                Assert.Equal("ItemBag_Page  2 2", Part<UILabel>(UIFlag.ui_itembag, "m_ItemBagGrid/m_ItemPage").text);
                Assert.Equal(9, Part<Transform>(UIFlag.ui_itembag, "m_ItemBagGrid/m_ItemList/m_Grid").GetComponentsInChildren<ItemBag_Item>().Length);
            }
            finally
            {
                CommonLogicData.MainPlayer = null;
            }
        }
    }
}
