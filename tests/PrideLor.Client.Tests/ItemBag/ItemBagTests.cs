/*
 * Exercises the item bag in two ways. Two private formatters on bag components are reached through
 * reflection. Two server messages are fed through the bag logic's handlers, and the test checks
 * what they write into the main player's items and the static bag data. The batch refresh test
 * builds and enables its own observer, while the config test registers on the base class's
 * m_Observer.
 */
using System.Reflection;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Itembag;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.ItemBag
{
    public class ItemBagTests : ObserverTestBase
    {
        /// <summary>
        /// Looks up a private instance method by name on the static type T and invokes it with the
        /// given arguments, returning the boxed result. A misspelled name makes GetMethod return
        /// null, so the Invoke throws.
        /// </summary>
        private static object Call<T>(T target, string name, params object[] args)
        {
            return typeof(T).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        // A bag slot's cooldown reads HH:MM:SS from an hour up, MM:SS below, and nothing when over.
        [Fact]
        public void SlotCooldownShowsHoursOnlyFromAnHour()
        {
            ItemBag_Item slot = new GameObject("slot").AddComponent<ItemBag_Item>();
            // 3725 seconds is 1 h 2 min 5 s, so the hour field appears. 65 seconds is 1 min 5 s
            // and shows without hours. Zero gives the empty string.
            Assert.Equal("01:02:05", Call(slot, "GetCdTime", 3725f));
            Assert.Equal("01:05", Call(slot, "GetCdTime", 65f));
            Assert.Equal(string.Empty, Call(slot, "GetCdTime", 0f));
        }

        // The bag grid's page of a 1-based position: a full last page stays that page (after an
        // arrange, 20 items at 10 a page show page 1), one more item opens the next.
        [Fact]
        public void GridPageOfAPosition()
        {
            ItemBagGrid grid = new GameObject("grid").AddComponent<ItemBagGrid>();
            // At 10 a page, position 10 is the last of page 0 and 20 the last of page 1. Position
            // 21 is the first of page 2.
            Assert.Equal(0, Call(grid, "GetPage", 10, 10));
            Assert.Equal(1, Call(grid, "GetPage", 20, 10));
            Assert.Equal(2, Call(grid, "GetPage", 21, 10));
        }

        [Fact]
        public void BatchRefreshEmptiesTheMainPlayersSlot()
        {
            NetMsgObserver observer = new NetMsgObserver();
            ItemBagLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            PlayerBase player = new GameObject("main").AddComponent<PlayerBase>();
            player.RoleItem = new PlayerItem();
            // Badge slot 3 is filled first so the refresh has something to empty.
            player.RoleItem.RefreshItem((ushort)Item_Column.ItemBagColumn_Badge, 3, new CItemBase());
            CommonLogicData.MainPlayer = player;
            NetWriteBuffer body = new NetWriteBuffer();
            // The body holds one entry: a count of 1, then the badge column and slot 3, followed
            // by fields all set to zero. The assertion shows that this empties the slot.
            body.PutUShort(1);
            body.PutUShort((ushort)Item_Column.ItemBagColumn_Badge);
            body.PutUShort(3);
            body.PutUInt(0);
            body.PutUShort(0);
            body.PutInt(0);
            LogicNet.Deliver(GameMsgType.MSG_S2C_BatchRefreshItem, body);
            // The main player is reset before the assertion so later tests do not inherit it.
            CommonLogicData.MainPlayer = null;
            observer.Disable();
            Assert.Null(player.RoleItem.GetItemByPos(Item_Column.ItemBagColumn_Badge, 3));
        }

        [Fact]
        public void BagConfigFillsItemBagData()
        {
            ItemBagLogic.CreateLogic(m_Observer).RegistNetMessage();
            NetWriteBuffer body = new NetWriteBuffer();
            // In order: a leading int, the storage capacity 300, the help text as UTF-8 bytes
            // ended by a zero byte, then the currency type and value for adding capacity.
            body.PutInt(4);
            body.PutInt(300);
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes("bag help"))
            {
                body.PutByte(b);
            }
            body.PutByte(0);
            body.PutInt(2);
            body.PutInt(50);
            LogicNet.Deliver(GameMsgType.MSG_S2C_SyncBagConfig, body);

            Assert.Equal(300, ItemBagData.m_StorageCapacity);
            Assert.Equal("bag help", ItemBagData.mBagDescribe);
            Assert.Equal(2, ItemBagData.mAddStorageCapacityCurrencyType);
            Assert.Equal(50, ItemBagData.mAddStorageCapacityCurrencyValue);
        }
    }
}
