/*
 * Checks two list helpers using small test types. The first is UIBaseMgr's stack of sole panels
 * under one window flag. The second is DragpanelItemCache, which lays items out on a UISimpleGrid
 * and reuses them. TestItem counts its OnHideItem calls, PanelA counts refreshes and has ID 1, and
 * PanelB has ID 2. Private fields are set by reflection, so the tests need no prefab assets.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using PrideLor.Client.Common;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.UI
{
    public class TestItem : DragpanelItem
    {
        public int Hidden;

        public override void OnHideItem()
        {
            Hidden++;
        }
    }

    public class PanelA : UIBaseBehavior
    {
        public int Refreshed;

        public override int ID { get { return 1; } }

        public override void RefreshUI()
        {
            Refreshed++;
            base.RefreshUI();
        }
    }

    public class PanelB : UIBaseBehavior { public override int ID { get { return 2; } } }

    public class UIListTests
    {
        /// <summary>
        /// Builds a UIBaseCreate whose private m_Prefab is a new GameObject carrying T. The manager
        /// makes the panel for that ID from this object.
        /// </summary>
        private static UIBaseCreate PanelCreate<T>() where T : UIBaseBehavior
        {
            UIBaseCreate create = new UIBaseCreate();
            typeof(UIBaseCreate).GetField("m_Prefab", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(create, new GameObject(typeof(T).Name).AddComponent<T>());
            return create;
        }

        [Fact]
        public void HidingTheTopPanelBringsBackThePanelBelowRefreshed()
        {
            UIBaseMgr mgr = new UIBaseMgr(UIFlag.ui_mall, new UIBaseCreate[] { PanelCreate<PanelA>(), PanelCreate<PanelB>() });
            UIBaseMgr.AddMgr(mgr);
            PanelA a = null;
            UIBaseMgr.ShowUISole(UIFlag.ui_mall, 1, null);
            // Keeps the PanelA whose BelongFlag is ui_mall, passing over any other PanelA, such as
            // the one on the object in m_Prefab.
            foreach (PanelA p in Object.FindObjectsOfType<PanelA>())
            {
                a = p.BelongFlag == UIFlag.ui_mall ? p : a;
            }
            UIBaseMgr.ShowUISole(UIFlag.ui_mall, 2, null);
            // Showing panel 2 as the sole panel hides panel 1.
            Assert.False(a.gameObject.activeSelf);

            UIBaseMgr.HideUI(UIFlag.ui_mall, 2);
            // Hiding panel 2 brings panel 1 back and calls its RefreshUI exactly once.
            Assert.True(a.gameObject.activeSelf);
            Assert.Equal(1, a.Refreshed);
            // The manager is removed so the ui_mall flag is free for other tests.
            UIBaseMgr.RemoveMgr(mgr);
        }

        [Fact]
        public void ItemCacheLaysItemsOutInLinesAndReusesThem()
        {
            UISimpleGrid grid = new GameObject("grid").AddComponent<UISimpleGrid>();
            // Two items per line, so the third item starts a second line, at y −100.
            typeof(UISimpleGrid).GetField("m_MaxPerLine", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(grid, 2);
            GameObject prefab = new GameObject("item");
            prefab.AddComponent<TestItem>();
            DragpanelItemCache<TestItem> cache = new DragpanelItemCache<TestItem>(prefab, grid);

            TestItem first = cache.OccupyItem();
            cache.OccupyItem();
            TestItem third = cache.OccupyItem();
            Assert.Equal(new Vector3(0f, -100f, 0f), third.transform.localPosition);

            // ResetCache hides every item and calls OnHideItem once on each. The next OccupyItem
            // returns the first item again, while the grid keeps all three.
            cache.ResetCache();
            Assert.False(first.gameObject.activeSelf);
            Assert.Equal(1, first.Hidden);
            Assert.Same(first, cache.OccupyItem());
            Assert.Single(cache.ItemList);
            Assert.Equal(3, grid.GridItems.Count);
        }
    }
}
