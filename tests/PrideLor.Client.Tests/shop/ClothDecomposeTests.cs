using System.Reflection;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic.ClothDecompose;
using PrideLor.Client.Network;
using PrideLor.Client.Network.ClothDecompose;
using PrideLor.Client.Network.Item;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.shop
{
    public class ClothDecomposeTests
    {
        // The decompose bin totals the debris of the checked clothes: a second check of the same
        // cloth adds nothing, an uncheck takes its debris off.
        [Fact]
        public void CheckedClothesSumTheirDebris()
        {
            CClothDecomposeConfig config = new CClothDecomposeConfig { m_nEffectLv = 2, m_nClothPart = ItemCloth_Type.ItemCloth_Type_Body };
            config.m_listLowDebris = new IItemBriefInfo[] { new RewardItemElem { m_nCount = 3 } };
            typeof(ClothDecomposeData).GetMethod("SerializeDecomposeInfoResult", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { new[] { config } });
            GameObject go = new GameObject("ClothDecomposeGrid");
            UILabel low = go.AddComponent<UILabel>();
            UIClothDecomposeGrid grid = go.AddComponent<UIClothDecomposeGrid>();
            typeof(UIClothDecomposeGrid).GetField("m_LblLowDebrisCount", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(grid, low);
            CItemBase coat = Cloth(), shirt = Cloth();
            try
            {
                grid.OnCheckItem(true, coat);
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
            return new CItemBase { m_ItemInfo = info };
        }
    }
}
