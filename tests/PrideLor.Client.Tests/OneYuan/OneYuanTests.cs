/*
 * Checks two paths into the static OneYuanData. The first builds the one-yuan page's reward list
 * from a buy-info record. The second has a server status message, handled through the purchase
 * logic's registered handler, set the offer type. Both tests write static state and then put it
 * back, so later tests start from an empty offer and the None type.
 */
using System.Collections.Generic;
using PrideLor.Client.Logic.OneYuan;
using PrideLor.Client.Network;
using PrideLor.Client.Network.OneYuan;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.OneYuan
{
    public class OneYuanTests
    {
        // The one-yuan page lists the offer's rewards: amounts first (none for a 0), then items, then
        // clothes.
        [Fact]
        public void OfferRewardsListAmountsThenItemsThenClothes()
        {
            CUnitaryBuyInfo info = new CUnitaryBuyInfo();
            info.m_nExp = 50;
            // The zero bind-coin amount is the case under test: five reward sources are filled but
            // only four entries are expected, because this one adds none.
            info.m_nBindMCoin = 0;
            info.m_nMoney = 8;
            info.m_listItemReward = new List<RewardItemElem> { new RewardItemElem { m_nItemID = 7, m_nCount = 2 } };
            info.m_listClothesReward = new List<RewardItemElem> { new RewardItemElem { m_nItemID = 9, m_nCount = 1 } };
            OneYuanData.m_BuyInfo = info;
            try
            {
                List<OneYuanItemData> items = OneYuanData.GetCurOneYuanItems();

                Assert.Equal(new[] { EOneYuanItemType.eExp, EOneYuanItemType.eMoney, EOneYuanItemType.eItem, EOneYuanItemType.eCloths },
                    items.ConvertAll(i => i.ItemType).ToArray());
                // Index 1 is the money entry only because the zero bind coin left no entry between
                // exp and money, so its value is the 8 set above.
                Assert.Equal(8, items[1].GetValue());
                // The clothes reward comes last, after the item list, so entry 3 carries item ID 9
                // from the clothes list.
                Assert.Equal(9u, items[3].GetItemInfo().m_nItemID);
            }
            finally
            {
                // Cleared in finally so a failed assertion does not leave this offer in the static
                // field for other tests.
                OneYuanData.m_BuyInfo = null;
            }
        }

        [Fact]
        public void OneYuanStatusSetsTheOfferType()
        {
            NetMsgObserver observer = new NetMsgObserver();
            // A fresh observer gets the purchase logic's handlers and is enabled only around the
            // single delivery below.
            OneYuanPurchaseLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer body = new NetWriteBuffer();
            // The status body is one byte holding the offer type.
            body.PutByte((byte)EUnitaryType.eUnitaryType_Three);
            LogicNet.Deliver(GameMsgType.MSG_S2C_UnitaryBuyStatus, body);
            observer.Disable();
            Assert.Equal(EUnitaryType.eUnitaryType_Three, OneYuanData.OneYuanType);
            // Puts the static type back to None so other tests see no offer type.
            OneYuanData.OneYuanType = EUnitaryType.eUnitaryType_None;
        }
    }
}
