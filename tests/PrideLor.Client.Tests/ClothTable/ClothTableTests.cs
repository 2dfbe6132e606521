using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Tests.Windows2;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.ClothTable
{
    public class ClothTableTests : WindowTestBase
    {
        // The required tables the login screen loads give the bag's seal 30001 the body effect 1,
        // which the cloth effect window puts on the stored body cloth.
        [Fact]
        public void TheShippedTableLetsTheSealReplaceTheClothsEffect()
        {
            IEnumerator itor = ClientResourcesMgr.LoadRequiredResource();
            while (itor.MoveNext())
            {
            }
            CItemInfo clothInfo = new CItemInfo { m_nType = 10001, m_anType = new byte[] { 1, 1, (byte)ItemCloth_Type.ItemCloth_Type_Body } };
            CItemInfo sealInfo = new CItemInfo { m_nType = 30001, m_anType = new byte[] { 2, (byte)ItemExpendable_Type.ItemExpendableType_Seal, 0 } };
            StaticData.ItemDataMgr.AddItemInfo(clothInfo);
            StaticData.ItemDataMgr.AddItemInfo(sealInfo);
            PlayerBase player = new GameObject("main").AddComponent<PlayerBase>();
            player.RoleItem = new PlayerItem();
            player.RoleItem.RefreshItem((ushort)Item_Column.ItemBagColumn_ClothCapsule, 2, CItemBase.CreateItem(clothInfo));
            player.RoleItem.RefreshItem((ushort)Item_Column.ItemBagColumn_Expandable, 0, CItemBase.CreateItem(sealInfo));
            CommonLogicData.MainPlayer = player;
            try
            {
                ClothEffectUIParam param = new ClothEffectUIParam { m_Zone = ClothEffectUIParam.Zone.Replace, m_itemType = 10001 };
                UIMgr.ShowUISync(UIFlag.ui_clotheffect, UIFlag.ui_itembag, param, UIFlag.ui_itembag);
                Frame();
                Assert.Equal("Glow", Part<UILabel>(UIFlag.ui_clotheffect, "m_NewEffectNameLabel").text);
                Tap(UIFlag.ui_clotheffect, "", "OnClickReplace");
                NetReadBuffer request = Request(GameMsgType.MSG_C2S_ReplaceClothEffect);
                Assert.Equal((ushort)Item_Column.ItemBagColumn_ClothCapsule, request.GetUShort());
                Assert.Equal(2, request.GetUShort());
                Assert.Equal(1u, request.GetUInt());

                Reply(GameMsgType.MSG_S2C_ReplaceClothEffectResult);
                Assert.Equal("Glow", Part<UILabel>(UIFlag.ui_clotheffect, "m_EffectNameLabel").text);
                Assert.False(Part<UIImageButton>(UIFlag.ui_clotheffect, "m_BtnReplace").isEnabled);
            }
            finally
            {
                CommonLogicData.MainPlayer = null;
            }
        }
    }
}
