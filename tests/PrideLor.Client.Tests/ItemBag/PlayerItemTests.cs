/*
 * Checks that refreshing the bag keeps the cloth decompose list in step. The decompose info reply
 * first tells the list which cloth parts it takes. Filling and emptying the main player's capsule
 * slots then adds cloths to the list and removes them. Decompose data and the main player are
 * static, so both are reset in finally.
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

namespace PrideLor.Client.Tests.ItemBag
{
    public class PlayerItemTests
    {
        // The bag's refresh tells each item that comes and each that leaves: a cloth that comes
        // into the bag joins the cloth decompose list in its order, and taken out of it (a
        // decompose's answer) it leaves the list.
        [Fact]
        public void AClothThatComesIntoTheBagJoinsTheDecomposeListAndLeavesItWhenTakenOut()
        {
            ClothDecomposeData.ClearData();
            NetMsgObserver observer = new NetMsgObserver();
            ClothDecomposeLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            // Two entries follow the count. Each is an int, the cloth part as an int, and two
            // ushorts; only the part is non-zero. Body comes before cap, which sets the list's
            // order.
            LogicNet.Deliver(GameMsgType.MSG_S2C_GetClothDecomposeInfoResult, LogicNet.Body(b => b.PutUShort(2),
                b => b.PutInt(0), b => b.PutInt((int)ItemCloth_Type.ItemCloth_Type_Body), b => b.PutUShort(0), b => b.PutUShort(0),
                b => b.PutInt(0), b => b.PutInt((int)ItemCloth_Type.ItemCloth_Type_Cap), b => b.PutUShort(0), b => b.PutUShort(0)));
            observer.Disable();
            CItemBase dress = Cloth(6321, ItemCloth_Type.ItemCloth_Type_Body), cap = Cloth(6322, ItemCloth_Type.ItemCloth_Type_Cap);
            PlayerBase player = new GameObject("main").AddComponent<PlayerBase>();
            player.RoleItem = new PlayerItem();
            // The cap is in the bag before the list is first read, so it is there from the start.
            player.RoleItem.RefreshItem((ushort)Item_Column.ItemBagColumn_ClothCapsule, 0, cap);
            CommonLogicData.MainPlayer = player;
            try
            {
                MainLogicScope.With(() =>
                {
                    ItemFilter<CItemBase> decompose = ClothDecomposeData.Decompose;
                    Assert.Equal(new[] { cap }, decompose.CurrentList);
                    player.RoleItem.RefreshItem((ushort)Item_Column.ItemBagColumn_ClothCapsule, 1, dress);
                    // The dress goes into slot 1, after the cap in slot 0, yet comes first. The
                    // order follows the body-then-cap order of the decompose info, not slot order.
                    Assert.Equal(new[] { dress, cap }, decompose.CurrentList);
                    // Refreshing slot 0 with null takes the cap out, and the list drops it.
                    player.RoleItem.RefreshItem((ushort)Item_Column.ItemBagColumn_ClothCapsule, 0, null);
                    Assert.Equal(new[] { dress }, decompose.CurrentList);
                });
            }
            finally
            {
                CommonLogicData.MainPlayer = null;
                Object.DestroyImmediate(player.gameObject);
                ClothDecomposeData.ClearData();
            }
        }

        /// <summary>
        /// Registers an item info of the given type with the static item table, then makes an item
        /// from it. The three type bytes are item class, equip kind and cloth part.
        /// </summary>
        private static CItemBase Cloth(uint type, ItemCloth_Type part)
        {
            CItemInfo info = new CItemInfo { m_nType = type };
            info.m_anType = new byte[] { (byte)ItemClass_Type.ItemClassType_Equip, (byte)ItemEquip_Type.ItemEquipType_Cloth, (byte)part };
            StaticData.ItemDataMgr.AddItemInfo(info);
            CItemBase item = CItemBase.CreateItem(info);
            item.m_nMatune = -1;
            return item;
        }
    }
}
