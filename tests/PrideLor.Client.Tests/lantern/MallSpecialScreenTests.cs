using System.Reflection;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Lantern
{
    public class MallSpecialScreenTests
    {
        [Fact]
        public void GroupBuyingPageIsAskedAgainEveryThirtySecondsWhileOnSale()
        {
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
            MallSpecialData.m_GroupBuyingState = 2;
            try
            {
                list.ReinitList(1);
                list.ShowList();
                list.Loading = false;
                Engine.Tick(29f);
                Assert.False(loading.gameObject.activeSelf);
                Engine.Tick(2f);
                Assert.True(loading.gameObject.activeSelf);
            }
            finally
            {
                MallSpecialData.m_GroupBuyingState = 0;
                Object.Destroy(root);
                Object.Destroy(cell);
            }
        }
    }
}
