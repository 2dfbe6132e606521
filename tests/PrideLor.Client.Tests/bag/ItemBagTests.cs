using System.Reflection;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Bag
{
    public class ItemBagTests
    {
        private static object Call<T>(T target, string name, params object[] args)
        {
            return typeof(T).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        // A bag slot's cooldown reads HH:MM:SS from an hour up, MM:SS below, and nothing when over.
        [Fact]
        public void SlotCooldownShowsHoursOnlyFromAnHour()
        {
            ItemBag_Item slot = new GameObject("slot").AddComponent<ItemBag_Item>();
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
            Assert.Equal(0, Call(grid, "GetPage", 10, 10));
            Assert.Equal(1, Call(grid, "GetPage", 20, 10));
            Assert.Equal(2, Call(grid, "GetPage", 21, 10));
        }
    }
}
