/*
 * Tests the lucky-flip feature. The first test gives the main player two of item type 7 and sets a
 * price table of 2 then 3. It then checks that each turned card moves the next flip one step up
 * the table, so a second flip is refused. The second test delivers the lucky-player list and reads
 * it back from the static flip data. The observer and main player are put back in finally.
 */
using System.Collections.Generic;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.LuckyToFlip;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.LuckyToFlip;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.LuckyToFlip
{
    public class LuckyToFlipTests
    {
        // A flip goes through while the player holds the next flip's price; each card turned makes
        // the next flip the next, dearer entry of the price table.
        [Fact]
        public void TurnedCardsMoveTheFlipToTheNextPrice()
        {
            NetMsgObserver observer = new NetMsgObserver();
            observer.Enable();
            PlayerBase player = new GameObject("main").AddComponent<PlayerBase>();
            player.RoleItem = new PlayerItem();
            // The player holds two of item type 7, which is what both price entries charge.
            player.RoleItem.RefreshItem(0, 0, new CItemBase { m_ItemInfo = new CItemInfo { m_nType = 7 }, m_nCount = 2 });
            CommonLogicData.MainPlayer = player;
            try
            {
                LuckyToFlipLoigc.CreateLogic(observer).RegistNetMessage();
                LuckyToFlipData.ClearData();
                // Worked example: no card is turned yet, so the first flip costs 2 and goes
                // through with 2 held. After one card it costs 3, more than held.
                LuckyToFlipData.FlipCardConfig = new List<FlipCardPriceInfo> { new FlipCardPriceInfo { m_TypeId = 7, m_Num = 2 }, new FlipCardPriceInfo { m_TypeId = 7, m_Num = 3 } };
                LuckyToFlip_Control ctrl = new GameObject("flip").AddComponent<LuckyToFlip_Control>();
                int flips = 0;
                // The first argument counts the flips that go through.
                ctrl.OnClickFlip(data => flips++, null, false);

                NetWriteBuffer body = new NetWriteBuffer();
                body.PutByte(0);
                body.PutByte(4);
                body.PutUShort(1);
                // The card entry follows the same layout as the window tests' Card helper: card 4
                // holding item 9.
                body.PutByte(4);
                body.PutUInt(9);
                body.PutUShort(1);
                body.PutInt(0);
                body.PutByte(0);
                body.PutUInt(0);
                body.PutByte(0);
                body.PutUShort(0);
                LogicNet.Deliver(GameMsgType.MSG_S2C_FlipCard, body);
                // With one card turned, this flip costs 3 against the 2 held, so its callback must
                // not run.
                ctrl.OnClickFlip(data => flips++, null, false);

                Assert.Equal(1, flips);
                // The delivered card is now recorded under its index 4.
                Assert.True(LuckyToFlipData.CardIdDict.ContainsKey(4));
            }
            finally
            {
                CommonLogicData.MainPlayer = null;
                observer.Disable();
            }
        }

        [Fact]
        public void LuckyPlayerListReachesTheFlipData()
        {
            NetMsgObserver observer = new NetMsgObserver();
            LuckyToFlipLoigc.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer body = new NetWriteBuffer();
            // One entry: the name, a uint the test later reads as m_TypeId, and then further
            // fields in the reader's order.
            body.PutUShort(1);
            body.PutString("Lily");
            body.PutUInt(2001);
            body.PutUShort(3);
            body.PutByte(1);
            body.PutUInt(50);
            body.PutUInt(0);
            LogicNet.Deliver(GameMsgType.MSG_S2C_LuckyPlayerInfo, body);
            // The observer is disabled before the checks, so it no longer routes messages if an
            // assert fails.
            observer.Disable();
            Assert.Single(LuckyToFlipData.LuckyPlayerInfoList);
            Assert.Equal("Lily", LuckyToFlipData.LuckyPlayerInfoList[0].m_strPlayerName);
            Assert.Equal(2001u, LuckyToFlipData.LuckyPlayerInfoList[0].m_TypeId);
        }
    }
}
