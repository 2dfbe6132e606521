/*
 * Delivers business-card replies straight to BusinessCardLogic and checks BusinessCardData. A card
 * locked behind an exchange condition gets a tip only once the player holds enough of the named
 * item. The card-info reply records which cards are unlocked and which card is worn in each slot.
 * Each test uses its own observer and enables it only around the delivery.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.BusinessCard;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.BusinessCard
{
    public class BusinessCardTests
    {
        [Fact]
        public void ALockedCardShowsItsTipOnceThePlayerHasItsItems()
        {
            // The observer is enabled only while the reply is delivered, and disabled before the
            // checks.
            NetMsgObserver observer = new NetMsgObserver();
            new BusinessCardLogic(observer).RegistNetMessage();
            observer.Enable();
            // The main player holds one item of type 5001 in the badge column.
            PlayerBase player = new GameObject("main").AddComponent<PlayerBase>();
            player.RoleItem = new PlayerItem();
            CItemBase flowers = new CItemBase();
            flowers.m_ItemInfo = new CItemInfo();
            flowers.m_ItemInfo.m_nType = 5001;
            flowers.m_nCount = 1;
            player.RoleItem.RefreshItem((ushort)Item_Column.ItemBagColumn_Badge, 0, flowers);
            CommonLogicData.MainPlayer = player;
            // The config lists one card, id 9, named "Card", of type Background, with an Exchange
            // condition "5001,2", that is two of item 5001.
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutUShort(1);
            body.PutUInt(9);
            body.PutString("Card");
            body.PutUShort((ushort)EBusinessCardType.Background);
            body.PutUShort(0);
            body.PutString("icon,my,other");
            body.PutUShort(0);
            body.PutUInt(0);
            body.PutUShort((ushort)EBusinessCardConditionType.Exchange);
            body.PutString("5001,2");
            LogicNet.Deliver(GameMsgType.MSG_S2C_BusinessCardConfig, body);
            observer.Disable();
            // With only one item held, card 9 has no tip.
            Assert.False(BusinessCardData.HasTips(9));
            // Raising the count to 2 and reporting the change meets the condition.
            flowers.m_nCount = 2;
            BusinessCardData.OnItemChange(flowers);
            CommonLogicData.MainPlayer = null;
            // MainPlayer is cleared before this check, and the tip still holds, so
            // BusinessCardData keeps it. Effect has no card in the config, so it has no tip.
            Assert.True(BusinessCardData.HasTips(EBusinessCardType.Background));
            Assert.False(BusinessCardData.HasTips(EBusinessCardType.Effect));
            BusinessCardData.ClearData();
        }

        [Fact]
        public void BusinessCardInfoKeepsUnlockedAndWornCards()
        {
            NetMsgObserver observer = new NetMsgObserver();
            new BusinessCardLogic(observer).RegistNetMessage();
            observer.Enable();
            // Card 31 appears only as the worn Decoration id; the checks show that wearing a card
            // does not make it unlocked.
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutUShort(1);
            body.PutUInt(11);
            body.PutUInt(0);
            body.PutUInt(11);
            body.PutUInt(0);
            body.PutUInt(31);
            LogicNet.Deliver(GameMsgType.MSG_S2C_BusinessCardRequireCardInfo, body);
            observer.Disable();
            // Unlike the first test, this one does not call ClearData afterwards.
            Assert.True(BusinessCardData.IsUnlock(11));
            Assert.False(BusinessCardData.IsUnlock(31));
            Assert.Equal(31u, BusinessCardData.GetEquipId(EBusinessCardType.Decoration));
        }
    }
}
