using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.ClothDecompose;
using PrideLor.Client.Logic.Itembag;
using PrideLor.Client.Logic.Medal;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Items
{
    public class ItemsTests
    {
        [Fact]
        public void BatchRefreshEmptiesTheMainPlayersSlot()
        {
            NetMsgObserver observer = new NetMsgObserver();
            ItemBagLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            PlayerBase player = new GameObject("main").AddComponent<PlayerBase>();
            player.RoleItem = new PlayerItem();
            player.RoleItem.RefreshItem((ushort)Item_Column.ItemBagColumn_Badge, 3, new CItemBase());
            CommonLogicData.MainPlayer = player;
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutUShort(1);
            body.PutUShort((ushort)Item_Column.ItemBagColumn_Badge);
            body.PutUShort(3);
            body.PutUInt(0);
            body.PutUShort(0);
            body.PutInt(0);
            LogicNet.Deliver(GameMsgType.MSG_S2C_BatchRefreshItem, body);
            CommonLogicData.MainPlayer = null;
            observer.Disable();
            Assert.Null(player.RoleItem.GetItemByPos(Item_Column.ItemBagColumn_Badge, 3));
        }

        [Fact]
        public void CouponGoodsPayTheirPercentInCouponsAndTheRestInBoundM()
        {
            MallGood good = new MallGood();
            good.m_nPayType = 2;
            good.m_nUseChangePercent = 30;
            GoodsPrice price = MallUtil.GetTotalGP(good, 200);
            Assert.Equal(0u, price.PriceM);
            Assert.Equal(60u, price.PriceG);
            Assert.Equal(140u, price.PriceMbind);
        }
    
        [Fact]
        public void MedalInfoReplyLeavesOnlyTheUnknownIdsToAskFor()
        {
            NetMsgObserver observer = new NetMsgObserver();
            MedalLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutUShort(1);
            body.PutInt(31);
            body.PutInt(2);
            body.PutString("Star");
            body.PutString("medal_31");
            body.PutByte(1);
            LogicNet.Deliver(GameMsgType.MSG_S2C_GET_MEDALINFO, body);
            observer.Disable();
            Assert.Equal("Star", MedalData.GetMedalInfo(31).m_strName);
            Assert.Equal(new System.Collections.Generic.List<int> { 32 }, MedalData.CheckEmptyIDs(new System.Collections.Generic.List<int> { 31, 32, 0, 32 }));
            MedalData.ClearAllMedalData();
        }

        [Fact]
        public void VipInfoUpdateReachesTheMainPlayer()
        {
            NetMsgObserver observer = new NetMsgObserver();
            VIPLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            var before = VIPData.Instance.VIPInfo;
            PlayerBase player = new GameObject("main").AddComponent<PlayerBase>();
            player.RoleAttr = new PlayerAttr();
            CommonLogicData.MainPlayer = player;
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutUShort(3);
            body.PutInt(0);
            body.PutBool(true);
            body.PutUInt(0);
            body.PutBool(false);
            LogicNet.Deliver(GameMsgType.MSG_S2C_UpdateVIPInfo, body);
            CommonLogicData.MainPlayer = null;
            observer.Disable();
            Assert.Equal(3, VIPData.Instance.VIPInfo.m_nLevel);
            VIPData.Instance.VIPInfo = before;
            Assert.True(player.RoleAttr.IsVIP);
            Assert.Equal(3, player.RoleAttr.VIPLevel);
        }

        [Fact]
        public void MysticalStoreRefreshCostsTheNearestConfiguredRowCappedAtTheHighest()
        {
            NetMsgObserver observer = new NetMsgObserver();
            ClothDecomposeLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutInt(5);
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
