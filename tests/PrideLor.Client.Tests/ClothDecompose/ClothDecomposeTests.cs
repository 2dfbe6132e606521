/*
 * Unit tests for decompose data without a window. The first seeds one config through the private
 * result handler and wires the grid's low debris label by reflection. It then checks the running
 * total as clothes are checked twice, added and unchecked. The second delivers store info with
 * three refresh rows and checks which row prices a given refresh count.
 */
using System.Reflection;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic.ClothDecompose;
using PrideLor.Client.Network;
using PrideLor.Client.Network.ClothDecompose;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.ClothDecompose
{
    public class ClothDecomposeTests
    {
        // The decompose bin totals the debris of the checked clothes: a second check of the same
        // cloth adds nothing, an uncheck takes its debris off.
        [Fact]
        public void CheckedClothesSumTheirDebris()
        {
            // One body-cloth config at effect level 2 that yields 3 low debris. Cloth() below
            // builds clothes with the same level and part, so they match it.
            CClothDecomposeConfig config = new CClothDecomposeConfig { m_nEffectLv = 2, m_nClothPart = ItemCloth_Type.ItemCloth_Type_Body };
            config.m_listLowDebris = new IItemBriefInfo[] { new RewardItemElem { m_nCount = 3 } };
            // The handler is private static, so it is invoked by reflection with an array holding
            // the single config.
            typeof(ClothDecomposeData).GetMethod("SerializeDecomposeInfoResult", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { new[] { config } });
            GameObject go = new GameObject("ClothDecomposeGrid");
            UILabel low = go.AddComponent<UILabel>();
            UIClothDecomposeGrid grid = go.AddComponent<UIClothDecomposeGrid>();
            // The label field is private and would be unset on a bare component, so it is wired by
            // reflection.
            typeof(UIClothDecomposeGrid).GetField("m_LblLowDebrisCount", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(grid, low);
            CItemBase coat = Cloth(), shirt = Cloth();
            try
            {
                grid.OnCheckItem(true, coat);
                // Checking coat twice counts it once, giving 3. The shirt adds 3 for 6 and returns
                // true, and unchecking the coat brings the total back to 3.
                grid.OnCheckItem(true, coat);
                Assert.Equal("3", low.text);
                Assert.True(grid.OnCheckItem(true, shirt));
                Assert.Equal("6", low.text);
                grid.OnCheckItem(false, coat);
                Assert.Equal("3", low.text);
            }
            finally
            {
                Object.DestroyImmediate(go);
                ClothDecomposeData.ClearData();
            }
        }

        private static CItemBase Cloth()
        {
            CItemInfo info = new CItemInfo { m_EffectLevel = 2 };
            info.m_anType = new byte[] { (byte)ItemClass_Type.ItemClassType_Equip, (byte)ItemEquip_Type.ItemEquipType_Cloth, (byte)ItemCloth_Type.ItemCloth_Type_Body };
            // A bare CItemBase with only its info set; the grid's checks need the level and type
            // bytes and no item id.
            return new CItemBase { m_ItemInfo = info };
        }

        [Fact]
        public void MysticalStoreRefreshCostsTheNearestConfiguredRowCappedAtTheHighest()
        {
            NetMsgObserver observer = new NetMsgObserver();
            ClothDecomposeLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutInt(5);
            // After a leading int come three rows of refresh count, money type and cost: 1 at 10
            // MB, 3 at 30 MB, 5 at 50 MBbind.
            body.PutUShort(3);
            int[,] rows = { { 1, (int)Money_Type.MB, 10 }, { 3, (int)Money_Type.MB, 30 }, { 5, (int)Money_Type.MBbind, 50 } };
            for (int i = 0; i < 3; i++)
            {
                body.PutInt(rows[i, 0]);
                body.PutInt(rows[i, 1]);
                body.PutInt(rows[i, 2]);
            }
            LogicNet.Deliver(GameMsgType.MSG_S2C_GetMysticalStoreInfoResult, body);
            observer.Disable();
            Money_Type type;
            int cost;
            // Count 1 matches the first row, giving 10. Count 7 is past the highest row, 5, so
            // that row's MBbind 50 applies.
            ClothDecomposeData.AlreadyRefreshCount = 1;
            ClothDecomposeData.ComputeNextRefreshCost(out type, out cost);
            Assert.Equal(10, cost);
            ClothDecomposeData.AlreadyRefreshCount = 7;
            ClothDecomposeData.ComputeNextRefreshCost(out type, out cost);
            Assert.Equal(Money_Type.MBbind, type);
            Assert.Equal(50, cost);
            ClothDecomposeData.ClearData();
        }
    }
}
