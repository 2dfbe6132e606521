/*
 * Tests the cloth decompose data's compose store and decompose lists as server messages fill them.
 * Each test creates a fresh NetMsgObserver, registers ClothDecomposeLogic's handlers on it and
 * enables it. It then delivers a message body built in place and reads the lists on
 * ClothDecomposeData. Because that data is static, each finally block disables the observer and
 * clears the data. AddCloth puts body cloth item infos into StaticData's item table, and Good
 * writes one store good's fields in message order.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.ClothDecompose;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network;
using PrideLor.Client.Network.ClothDecompose;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.ClothDecompose
{
    public class ClothDecomposeDataTests
    {
        // The compose store's two goods from the server list in its default order (their index),
        // and the window's sort choices reorder them by the fashion value of what they give.
        [Fact]
        public void TheComposeStoresGoodsListInTheirOrderAndTheSortChoicesReorderThem()
        {
            // The two cloths differ in fashion value (50 and 0), so a sort by that value has
            // something to reorder.
            AddCloth(6311, 50);
            AddCloth(6312, 0);
            NetMsgObserver observer = new NetMsgObserver();
            ClothDecomposeLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            try
            {
                // The body is a ushort count of 2, goods 1 and 2 as Good writes them, then three
                // more fields after the list.
                LogicNet.Deliver(GameMsgType.MSG_S2C_SyncMysticalStoreInfo, LogicNet.Body(b => b.PutUShort(2), Good(1, 6311), Good(2, 6312),
                    b => b.PutInt(0), b => b.PutUInt(600), b => b.PutInt(0)));
                ItemFilter<CMysteriousShopConfig> compose = ClothDecomposeData.Compose;
                Assert.Equal(new uint[] { 1, 2 }, compose.CurrentList.ConvertAll(g => g.m_nIndex).ToArray());
                compose.CurSortType = SortType.SortType_Price;
                // The price sort puts good 2 (item 6312, fashion 0) before good 1 (item 6311,
                // fashion 50), so the order is ascending fashion value.
                Assert.Equal(new uint[] { 2, 1 }, compose.CurrentList.ConvertAll(g => g.m_nIndex).ToArray());
                compose.CurSortType = SortType.SortType_TimeLimit;
                // Apart from index and item, the two goods are written alike, and this sort gives
                // back index order.
                Assert.Equal(new uint[] { 1, 2 }, compose.CurrentList.ConvertAll(g => g.m_nIndex).ToArray());
                // A name search stays applied when the sort changes under it.
                StaticData.ItemDataMgr.GetByID(6311).m_strName = "Dress";
                // The name search matches only 6311, whose name is set just above, so only good 1
                // is left.
                compose.CurFilter = "Dress";
                Assert.Single(compose.CurrentList);
                // Changing the sort must keep the search applied, so the list stays at one good.
                compose.CurSortType = SortType.SortType_Price;
                Assert.Single(compose.CurrentList);
            }
            finally
            {
                observer.Disable();
                ClothDecomposeData.ClearData();
            }
        }

        // A cloth in the bag that the decompose config covers is in the decompose data by its
        // type; another type is not.
        [Fact]
        public void TheDecomposeDataHasTheTypeOfABagClothAndNotAnother()
        {
            NetMsgObserver observer = new NetMsgObserver();
            ClothDecomposeLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            // Clearing after the handlers are registered and before the cloth is added makes the
            // decompose list start empty.
            ClothDecomposeData.ClearData();
            AddCloth(6331, 0);
            CItemBase cloth = CItemBase.CreateItem(StaticData.ItemDataMgr.GetByID(6331));
            cloth.m_nMatune = -1;
            PlayerBase player = new GameObject("main").AddComponent<PlayerBase>();
            player.RoleItem = new PlayerItem();
            // The cloth goes into slot 0 of the cloth capsule column. The player then becomes the
            // main player, whose bag the decompose data is checked against.
            player.RoleItem.RefreshItem((ushort)Item_Column.ItemBagColumn_ClothCapsule, 0, cloth);
            CommonLogicData.MainPlayer = player;
            try
            {
                // The body is a count of 1, an int 0, the Body cloth type, and two ushort zeros.
                // The Body type matches the third type byte that AddCloth gives item 6331.
                LogicNet.Deliver(GameMsgType.MSG_S2C_GetClothDecomposeInfoResult, LogicNet.Body(b => b.PutUShort(1), b => b.PutInt(0),
                    b => b.PutInt((int)ItemCloth_Type.ItemCloth_Type_Body), b => b.PutUShort(0), b => b.PutUShort(0)));
                Assert.Single(ClothDecomposeData.Decompose.CurrentList);
                Assert.True(ClothDecomposeData.HasInfoINData(6331));
                // Item 6332 was never added to the item table or the bag, so it has no entry.
                Assert.False(ClothDecomposeData.HasInfoINData(6332));
            }
            finally
            {
                observer.Disable();
                CommonLogicData.MainPlayer = null;
                // The player's GameObject is destroyed so it does not stay in the scene for later
                // tests.
                Object.DestroyImmediate(player.gameObject);
                ClothDecomposeData.ClearData();
            }
        }

        private static void AddCloth(uint type, uint fashion)
        {
            CItemInfo info = new CItemInfo { m_nType = type, m_Fashion = fashion };
            // All three type bytes are set, the last being the Body cloth type, so every item made
            // here is a body cloth.
            info.m_anType = new byte[] { (byte)ItemClass_Type.ItemClassType_Equip, (byte)ItemEquip_Type.ItemEquipType_Cloth, (byte)ItemCloth_Type.ItemCloth_Type_Body };
            StaticData.ItemDataMgr.AddItemInfo(info);
        }

        // A good: its index, the item it gives (one, for ever), no debris, a price of 100 MB, no
        // exchange limit, not rare, none exchanged.
        private static System.Action<NetWriteBuffer> Good(int index, uint item)
        {
            // The lambda captures index and item, and writes the fields in the order the store
            // message is read.
            return b =>
            {
                b.PutInt(index); b.PutUInt(item); b.PutUShort(1); b.PutInt(0);
                b.PutUShort(0); b.PutUShort(0);
                b.PutInt((int)Money_Type.MB); b.PutInt(100); b.PutInt(0); b.PutBool(false); b.PutInt(0);
            };
        }
    }
}
