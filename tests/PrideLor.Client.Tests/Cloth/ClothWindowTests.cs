/*
 * Tests the cloth effect window in its level-up and replace zones, against a main player whose bag
 * holds the cloth. The level-up test plants its own two-level effect chain in the static effect
 * table through reflection. It opens the window for a cloth at the top level and then one level
 * below, and checks the button state, the request's column and slot, and the labels after the
 * server's result. The replace test loads the required tables as the login screen does and relies
 * on their seal entry. Each test clears the main player; the first also removes the effects it
 * planted.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Cloth;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Cloth
{
    public class ClothWindowTests : WindowTestBase
    {
        [Fact]
        public void TheLevelUpZoneAsksToRaiseTheClothsEffectOnlyWhileItHasANextLevel()
        {
            // The test's own effects: effect 10 levels up to 11, the top.
            Dictionary<uint, ClothEffectInfo> effects = (Dictionary<uint, ClothEffectInfo>)typeof(ClothEffectStaticDataMgr)
                .GetField("m_EffectDic", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(StaticData.EffectInfoMgr.m_ClothEffectStaticDataMgr);
            effects[10] = new ClothEffectInfo { m_EffectID = 10, m_Level = 1, m_NextEffectID = 11, m_EffectName = "Glow" };
            effects[11] = new ClothEffectInfo { m_EffectID = 11, m_Level = 2, m_EffectName = "Shine" };
            CItemInfo info = new CItemInfo
            {
                m_nType = 5001,
                m_anType = new byte[] { (byte)ItemClass_Type.ItemClassType_Equip, (byte)ItemEquip_Type.ItemEquipType_Cloth, (byte)ItemCloth_Type.ItemCloth_Type_Body },
            };
            StaticData.ItemDataMgr.AddItemInfo(info);
            CEquipItem cloth = (CEquipItem)CItemBase.CreateItem(info);
            // At 11 the cloth has no next level, so the button starts disabled and the first tap
            // is expected to send no request.
            cloth.m_EffectId = 11;
            PlayerBase player = new GameObject("main").AddComponent<PlayerBase>();
            player.RoleItem = new PlayerItem();
            player.RoleItem.RefreshItem((ushort)Item_Column.ItemBagColumn_ClothCapsule, 4, cloth);
            CommonLogicData.MainPlayer = player;
            try
            {
                ClothEffectUIParam param = new ClothEffectUIParam { m_Zone = ClothEffectUIParam.Zone.LevelUp, m_itemType = 5001 };
                // The window is shown over the item bag and returns to it; the param selects the
                // level-up zone and the cloth type the window looks up in the bag.
                UIMgr.ShowUISync(UIFlag.ui_clotheffect, UIFlag.ui_itembag, param, UIFlag.ui_itembag);
                Frame();
                Assert.False(Part<UIImageButton>(UIFlag.ui_clotheffect, "m_BtnLevelUp").isEnabled);
                Tap(UIFlag.ui_clotheffect, "", "OnClickLevelUp");

                // Dropping to 10 gives the cloth a next level, 11, whose name Shine the window
                // shows as the new effect.
                cloth.m_EffectId = 10;
                // The window is shown again so it reads the changed effect id.
                UIMgr.ShowUISync(UIFlag.ui_clotheffect, UIFlag.ui_itembag, param, UIFlag.ui_itembag);
                Assert.Equal("Shine", Part<UILabel>(UIFlag.ui_clotheffect, "m_NewEffectNameLabel").text);
                Tap(UIFlag.ui_clotheffect, "", "OnClickLevelUp");
                NetReadBuffer request = Request(GameMsgType.MSG_C2S_LevelUpEffect);
                Assert.Equal((ushort)Item_Column.ItemBagColumn_ClothCapsule, request.GetUShort());
                Assert.Equal(4, request.GetUShort());

                // The result names the cloth type and its new effect. The window is expected to
                // write 11 onto the bagged cloth, show Shine as current, and disable the button
                // again because 11 is the top.
                Reply(GameMsgType.MSG_S2C_LevelUpEffectResult, b => b.PutUInt(5001), b => b.PutUInt(11));
                Assert.Equal(11u, cloth.m_EffectId);
                Assert.Equal("Shine", Part<UILabel>(UIFlag.ui_clotheffect, "m_EffectNameLabel").text);
                Assert.False(Part<UIImageButton>(UIFlag.ui_clotheffect, "m_BtnLevelUp").isEnabled);
            }
            finally
            {
                CommonLogicData.MainPlayer = null;
                effects.Remove(10);
                effects.Remove(11);
            }
        }

        // The required tables the login screen loads give the bag's seal 30001 the body effect 1,
        // which the cloth effect window puts on the stored body cloth.
        [Fact]
        public void TheShippedTableLetsTheSealReplaceTheClothsEffect()
        {
            // The loading enumerator is run to its end synchronously, with no frames between its
            // steps.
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
            // The cloth sits in slot 2 of the capsule column and the seal in slot 0 of the
            // expendable column; the replace request must name the cloth's column and slot.
            player.RoleItem.RefreshItem((ushort)Item_Column.ItemBagColumn_ClothCapsule, 2, CItemBase.CreateItem(clothInfo));
            player.RoleItem.RefreshItem((ushort)Item_Column.ItemBagColumn_Expandable, 0, CItemBase.CreateItem(sealInfo));
            CommonLogicData.MainPlayer = player;
            try
            {
                ClothEffectUIParam param = new ClothEffectUIParam { m_Zone = ClothEffectUIParam.Zone.Replace, m_itemType = 10001 };
                UIMgr.ShowUISync(UIFlag.ui_clotheffect, UIFlag.ui_itembag, param, UIFlag.ui_itembag);
                Frame();
                // The window is expected to name the seal's effect as the new one before anything
                // is sent.
                Assert.Equal("Glow", Part<UILabel>(UIFlag.ui_clotheffect, "m_NewEffectNameLabel").text);
                Tap(UIFlag.ui_clotheffect, "", "OnClickReplace");
                NetReadBuffer request = Request(GameMsgType.MSG_C2S_ReplaceClothEffect);
                Assert.Equal((ushort)Item_Column.ItemBagColumn_ClothCapsule, request.GetUShort());
                Assert.Equal(2, request.GetUShort());
                // After the column and slot, the request carries the seal's effect id, 1.
                Assert.Equal(1u, request.GetUInt());

                // An empty result body is enough for the window to show the effect as current and
                // disable the replace button.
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
