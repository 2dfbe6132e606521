/*
 * Unit tests for the mall: decoding a good, sorting goods into categories, price arithmetic, the
 * cart, the renew tips box and the group buying page's refresh. Tests that deliver the goods reply
 * run inside MainLogicScope. They first register item rows through AddCloth for the ids the goods
 * name. Tests that touch static mall data reset it, such as the cart, the gender filter and the
 * group buying state.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Mall
{
    public class MallTests
    {
        /// <summary>
        /// Builds a good's wire body in the order doDecode reads it. Only the discount, hot and
        /// precious bytes vary; every other field is fixed so decoding succeeds.
        /// </summary>
        private static MallGood Decode(byte discount, byte hot, byte precious)
        {
            NetWriteBuffer DataOut = new NetWriteBuffer();
            DataOut.PutUInt(1001);
            DataOut.PutByte(1);
            for (int i = 0; i < 5; i++) DataOut.PutUInt(100);
            DataOut.PutByte(discount);
            DataOut.PutByte(0); DataOut.PutByte(0); DataOut.PutByte(0);
            DataOut.PutByte(hot);
            DataOut.PutByte(0); DataOut.PutByte(0); DataOut.PutByte(0);
            DataOut.PutByte(precious);
            DataOut.PutBool(true);
            for (int i = 0; i < 7; i++) DataOut.PutUInt(0);
            DataOut.PutByte(1);
            MallGood good = new MallGood();
            // Asserting the decode result makes a decode failure show here rather than as a wrong
            // category list.
            Assert.True(good.doDecode(new NetReadBuffer(DataOut.ToArray())));
            return good;
        }

        [Fact]
        public void DiscountedHotGoodIsListedUnderHotAndRebateButPreciousOnlyUnderPrecious()
        {
            // Discount 80 with hot 1 gives HOT and REBATE. Adding precious 1 gives PRECIOUS alone.
            Assert.Equal(new List<GoodsType> { GoodsType.HOT, GoodsType.REBATE },
                GoodsCategory.GetGoodsTypeList(Decode(80, 1, 0)));
            Assert.Equal(new List<GoodsType> { GoodsType.PRECIOUS },
                GoodsCategory.GetGoodsTypeList(Decode(80, 1, 1)));
        }

        private static void AddCloth(uint id)
        {
            // Each id is registered as a body cloth (equip class, cloth type, body slot).
            StaticData.ItemDataMgr.AddItemInfo(new CItemInfo
            {
                m_nType = id,
                m_anType = new byte[] { (byte)ItemClass_Type.ItemClassType_Equip, (byte)ItemEquip_Type.ItemEquipType_Cloth, (byte)ItemCloth_Type.ItemCloth_Type_Body },
            });
        }

        [Fact]
        public void BothGoodsOfTheMallGoodsReplyAreInTheMall()
        {
            AddCloth(910001);
            AddCloth(910002);
            MainLogicScope.With(() =>
            {
                LogicNet.Deliver(GameMsgType.MSG_S2C_MALL_GETGOODSRESULT, LogicNet.MallGoods(910001, 910002));
                Assert.True(MallGoodsData.IsGoodsLoaded);
                Assert.NotNull(MallGoodsData.GetMallGoods(910001));
                Assert.NotNull(MallGoodsData.GetMallGoods(910002));
            });
        }

        // With no gender chosen, the mall's MB goods are its MB goods alone: the gold good is left
        // out.
        [Fact]
        public void WithNoGenderChosenTheMBGoodsLeaveOutTheGoldGood()
        {
            AddCloth(910011);
            AddCloth(910012);
            MallGenderFilter.ClearGenderFilter();
            MainLogicScope.With(() =>
            {
                // After a byte and a count of 2, each good is its id and pay type followed by 59
                // zero bytes. These fill the rest of the record so the second good starts where
                // the decoder expects it.
                LogicNet.Deliver(GameMsgType.MSG_S2C_MALL_GETGOODSRESULT, LogicNet.Body(b => b.PutByte(0), b => b.PutUShort(2),
                    b => b.PutUInt(910011), b => b.PutByte((byte)Pay_Type.MB), LogicNet.Zeros(59),
                    b => b.PutUInt(910012), b => b.PutByte((byte)Pay_Type.GlodCoin), LogicNet.Zeros(59)));
                // Every category's goods types are asked for, filtered to MB coin.
                List<uint> ids = MallGoodsData.GetGoodsListByTypeArray(GoodsCategory.All.GoodsTypes, GoodsCoinCategory.MB).ConvertAll(g => g.m_nType);
                Assert.Contains(910011u, ids);
                Assert.DoesNotContain(910012u, ids);
            });
        }

        // A good carted before the goods came, then taken out, stays out of the cart.
        [Fact]
        public void AGoodCartedBeforeTheGoodsCameStaysOutOnceTakenOut()
        {
            AddCloth(910003);
            // The good is carted while no goods are loaded.
            MallCartData.Add(910003);
            MainLogicScope.With(() =>
            {
                LogicNet.Deliver(GameMsgType.MSG_S2C_MALL_GETGOODSRESULT, LogicNet.MallGoods(910003));
                Assert.True(MallCartData.Data.ContainsKey(910003));
                MallCartData.Remove(910003);
                Assert.False(MallCartData.Data.ContainsKey(910003));
            });
            // The cart is static, so it is cleared after the scope ends.
            MallCartData.Clear();
        }

        [Fact]
        public void CouponGoodsPayTheirPercentInCouponsAndTheRestInBoundM()
        {
            MallGood good = new MallGood();
            // Pay type 2 with 30%: 200 * 30 / 100 = 60 is paid in PriceG and the rest, 200 - 60 =
            // 140, in PriceMbind, with nothing in PriceM.
            good.m_nPayType = 2;
            good.m_nUseChangePercent = 30;
            GoodsPrice price = MallUtil.GetTotalGP(good, 200);
            Assert.Equal(0u, price.PriceM);
            Assert.Equal(60u, price.PriceG);
            Assert.Equal(140u, price.PriceMbind);
        }

        [Fact]
        public void MallRenewResultShowsItsTipsKeyInABox()
        {
            // The logic registers its handlers on a fresh observer, which is enabled only around
            // the delivery.
            NetMsgObserver observer = new NetMsgObserver();
            MallLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            ICollection boxes = TestWindows.Boxes;
            // The count before delivery is taken so boxes left by earlier tests don't affect the
            // check.
            int before = boxes.Count;
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutByte(0);
            body.PutString("Mall_Renew_Key");
            LogicNet.Deliver(GameMsgType.MSG_S2C_MALL_RENEWRESULT, body);
            observer.Disable();
            Assert.Equal(before + 1, boxes.Count);
            object box = boxes.Cast<object>().Last();
            Assert.Equal("Mall_Renew_Key", box.GetType().GetField("m_strContent").GetValue(box));
            // Boxes is only an ICollection here, so Clear is called through reflection to leave no
            // box behind.
            boxes.GetType().GetMethod("Clear").Invoke(boxes, null);
        }

        // A discount is a percentage taken after multiplying, truncated; a gold price of
        // uint.MaxValue counts as no gold; a sum keeps the left side's rebate flag.
        [Fact]
        public void DiscountTruncatesAndMaxGoldCountsAsNone()
        {
            // 15 * 3 = 45, and 45 * 90 / 100 = 40.5, truncated to 40. 7 * 3 = 21, and 21 * 90 /
            // 100 = 18.9, truncated to 18. The gold of uint.MaxValue becomes 0.
            GoodsPrice price = new GoodsPrice(15, uint.MaxValue, 7, true).Multiply(3, (byte)90);
            Assert.Equal(40u, price.PriceM);
            Assert.Equal(0u, price.PriceG);
            Assert.Equal(18u, price.PriceMbind);

            // 40 + 1, 0 + 2 and 18 + 3 give 41, 2 and 21. The rebate flag comes from the left
            // operand.
            GoodsPrice sum = price + new GoodsPrice(1, 2, 3);
            Assert.Equal(new uint[] { 41, 2, 21 }, new[] { sum.PriceM, sum.PriceG, sum.PriceMbind });
            Assert.True(sum.IsRebate);
        }

        [Fact]
        public void GroupBuyingPageIsAskedAgainEveryThirtySecondsWhileOnSale()
        {
            // The list is assembled by hand, and its private grid, loading sprite and blocking
            // collider are set through Reflect.Set.
            GameObject root = new GameObject("GroupBuying");
            MallSpecialUI_GroupBuyingList list = root.AddComponent<MallSpecialUI_GroupBuyingList>();
            UIOverlappedGrid grid = new GameObject("Grid").AddComponent<UIOverlappedGrid>();
            grid.transform.parent = root.transform;
            GameObject cell = new GameObject("Cell");
            cell.AddComponent<MallSpecialUI_GroupBuyingUnit>();
            Reflect.Set(grid, "m_CellPrefab", cell);
            UISprite loading = new GameObject("Loading").AddComponent<UISprite>();
            Reflect.Set(list, "m_GroupBuyingGrid", grid);
            Reflect.Set(list, "m_LoadingAni", loading);
            Reflect.Set(list, "m_LoadingBlock", new GameObject("Block").AddComponent<BoxCollider>());
            // State 2 is the state this test treats as on sale, so the timed refresh is active.
            MallSpecialData.m_GroupBuyingState = 2;
            try
            {
                list.ReinitList(1);
                list.ShowList();
                // Loading is cleared so that a loading sprite shown later can only come from the
                // timed request.
                list.Loading = false;
                // At 29 s no new request has been made. By 31 s the 30-second refresh has shown
                // the loading sprite.
                Engine.Tick(29f);
                Assert.False(loading.gameObject.activeSelf);
                Engine.Tick(2f);
                Assert.True(loading.gameObject.activeSelf);
            }
            finally
            {
                // The group buying state is static and is reset. The test objects are destroyed.
                MallSpecialData.m_GroupBuyingState = 0;
                Object.Destroy(root);
                Object.Destroy(cell);
            }
        }
    }
}
