/*
 * Tests the handbook's data side: costume info that arrives in parts, and the seeds that build
 * handbook lists once LoadRequiredResource has loaded the shipped tables. Parts are delivered by
 * SendHandbookPart through the observer that ObserverTestBase provides. The seed tests check which
 * item ids each list keeps and in what order.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Handbook;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic.Handbook;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.Handbook
{
    public class HandbookTests : ObserverTestBase
    {
        [Fact]
        public void HandbookTableIsCompleteOnlyWithItsLastPart()
        {
            HandbookLogic.CreateLogic(m_Observer).RegistNetMessage();
            // Destroyed first so info left by an earlier test cannot already mark the handbook as
            // received.
            HandbookData.DestroyData();

            // The first part has no end flag, so the handbook is not yet received. The second
            // part, which has the flag, completes it, and both parts' counts are kept.
            SendHandbookPart(1001, 7, false);
            Assert.False(HandbookData.HasGetHandbookInfo);
            SendHandbookPart(1002, 9, true);

            Assert.True(HandbookData.HasGetHandbookInfo);
            Assert.Equal(7, HandbookData.GetCollectmount(1001));
            Assert.Equal(9, HandbookData.GetCollectmount(1002));
        }

        // The shipped handbook table holds both collected clothes, in the collection's order, each
        // shown as its item; an id the table lacks is left out.
        [Fact]
        public void TheCollectionListsTheShippedClothesAsTheirItems()
        {
            Steps.Ticking(ClientResourcesMgr.LoadRequiredResource());
            // The list follows the order of the given ids, not the table's, so 10002 comes first.
            // Its male recommended groups are expected to be just 10001.
            List<CHandbookInfo> list = new CollectHandbookSeed(new List<uint> { 10002, 99, 10001 }).GetHandbookInfoList();
            Assert.Equal(new List<uint> { 10002, 10001 }, list.ConvertAll(info => ((IItemBriefInfo)info).ItemId));
            Assert.Equal(new List<uint> { 10001 }, list[0].mMaleRecommendedGroups);
        }

        // The cloth library's every-type page lists the shipped table's clothes and leaves out its
        // vehicle, which the handbook's vehicle tab lists.
        [Fact]
        public void TheClothLibraryLeavesOutTheVehicle()
        {
            Steps.Ticking(ClientResourcesMgr.LoadRequiredResource());
            // These infos give each id a type: 10001 is a body cloth, 10002 a leg cloth, and 50001
            // a vehicle equip. The every-type, old-first seed then yields 10001 and 10002 only.
            StaticData.ItemDataMgr.AddItemInfo(new CItemInfo { m_nType = 10001, m_anType = new byte[] { 1, 1, (byte)ItemCloth_Type.ItemCloth_Type_Body } });
            StaticData.ItemDataMgr.AddItemInfo(new CItemInfo { m_nType = 10002, m_anType = new byte[] { 1, 1, (byte)ItemCloth_Type.ItemCloth_Type_Leg } });
            StaticData.ItemDataMgr.AddItemInfo(new CItemInfo { m_nType = 50001, m_anType = new byte[] { 1, (byte)ItemEquip_Type.ItemEquipType_Vehicle, 0 } });
            List<CHandbookInfo> list = new HandbookSeed(EffectLevel.All, HandbookClothTypeFilter.All, HandbookSortType.OldFront, true).GetHandbookInfoList();
            Assert.Equal(new List<uint> { 10001, 10002 }, list.ConvertAll(info => info.mItemType));
        }

        /// <summary>
        /// Sends one handbook part holding a single item with its collected count; isEnd marks the
        /// last part.
        /// </summary>
        private void SendHandbookPart(uint itemType, uint collected, bool isEnd)
        {
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutUShort(1);
            body.PutUInt(itemType);
            body.PutUInt(0);
            body.PutUInt(0);
            body.PutUInt(collected);
            body.PutBool(isEnd);
            LogicNet.Deliver(GameMsgType.MSG_S2C_RequestHandbookCostumeInfo, body);
        }
    }
}
