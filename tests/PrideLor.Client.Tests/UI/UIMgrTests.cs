/*
 * Tests the window manager's return stack and window switching. Three counting windows start as
 * inactive game objects, and UIMgr shows, closes and switches them by UIFlag. CountingWnd records
 * how often each window is shown and refreshed and the extra data it was last shown with, so a
 * test can tell a reopened window from a refreshed one. The manager keeps its windows statically,
 * so each test clears them first, and Dispose hands the windows to TestWindows.PutAway.
 */
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.UI
{
    /// <summary>
    /// Counts shows and refreshes and keeps the last show's extra data, then passes each call to
    /// the base window; the three subclasses below differ only in the UIFlag they report.
    /// </summary>
    public abstract class CountingWnd : UIWnd
    {
        public int Shown;
        public int Refreshed;
        public object ExData;

        public override void OnShowWnd(WndData wndData)
        {
            Shown++;
            ExData = wndData.ExData;
            base.OnShowWnd(wndData);
        }

        public override void OnRefreshWnd()
        {
            Refreshed++;
            base.OnRefreshWnd();
        }
    }

    public class WorldWnd : CountingWnd { public override UIFlag UIID { get { return UIFlag.ui_world; } } }
    public class MallWnd : CountingWnd { public override UIFlag UIID { get { return UIFlag.ui_mall; } } }
    public class VipWnd : CountingWnd { public override UIFlag UIID { get { return UIFlag.ui_vip; } } }

    public class UIMgrTests : System.IDisposable
    {
        public void Dispose()
        {
            TestWindows.PutAway();
        }

        /// <summary>
        /// Adds the window to a new game object named after its type and deactivates it, so it
        /// stays hidden until the manager shows it.
        /// </summary>
        private static T MakeWnd<T>() where T : CountingWnd
        {
            T wnd = new GameObject(typeof(T).Name).AddComponent<T>();
            wnd.gameObject.SetActive(false);
            return wnd;
        }

        [Fact]
        public void ClosingReturnsToThePreviousWindowThenToTheMainWindow()
        {
            // The manager's state is static, so windows left by an earlier test would otherwise
            // stay on the shown list.
            UIMgr.DestoryAllUI();
            WorldWnd world = MakeWnd<WorldWnd>();
            MallWnd mall = MakeWnd<MallWnd>();
            VipWnd vip = MakeWnd<VipWnd>();
            UIMgr.SetMainUI(UIFlag.ui_world);

            // The mall opens over the world with the extra data "goods", and the vip opens over
            // the mall; afterwards only the vip is listed as shown, and the world's object is
            // inactive.
            UIMgr.ShowUISync(UIFlag.ui_world, null);
            UIMgr.ShowUISync(UIFlag.ui_mall, "goods", UIFlag.ui_world);
            UIMgr.ShowUISync(UIFlag.ui_vip, UIFlag.ui_mall, null, UIFlag.ui_mall);
            Assert.Equal(new List<UIFlag> { UIFlag.ui_vip }, UIMgr.GetShowUIIDList());
            Assert.False(world.gameObject.activeSelf);
            Assert.Equal("goods", mall.ExData);

            // Closing the vip brings the mall back by refreshing it, not showing it again: its
            // show count stays 1 and its refresh count becomes 1, and the vip window no longer
            // exists.
            UIMgr.CloseUI(vip);
            Assert.Null(UIMgr.GetUIWnd(UIFlag.ui_vip));
            Assert.True(UIMgr.IsUIShowing(UIFlag.ui_mall));
            Assert.Equal(1, mall.Shown);
            Assert.Equal(1, mall.Refreshed);

            // Closing the mall falls back to the world, which was set as the main window, and
            // refreshes it once.
            UIMgr.CloseUI(mall);
            Assert.Equal(new List<UIFlag> { UIFlag.ui_world }, UIMgr.GetShowUIIDList());
            Assert.Equal(1, world.Refreshed);
        }

        [Fact]
        public void SwitchShowsOnlyTheNewMainWindowAndAMissingPrefabMakesNoWindow()
        {
            UIMgr.DestoryAllUI();
            MakeWnd<WorldWnd>();
            MakeWnd<MallWnd>();
            VipWnd vip = MakeWnd<VipWnd>();
            UIMgr.ShowUISync(UIFlag.ui_world, null);
            UIMgr.ShowUISync(UIFlag.ui_mall, null);

            // Steps.Drain runs the switch coroutine to its end; the world and mall drop off the
            // shown list and only the vip remains.
            Steps.Drain(UIMgr.SwitchUIAsync(UIFlag.ui_vip, null));
            Assert.Equal(new List<UIFlag> { UIFlag.ui_vip }, UIMgr.GetShowUIIDList());
            // With no window to return to after a switch, closing the vip leaves the shown list
            // empty.
            UIMgr.CloseUI(vip);
            Assert.Empty(UIMgr.GetShowUIIDList());

            // After one step, ui_none is marked as caching; once drained the mark is cleared and
            // no window exists for it.
            IEnumerator prepare = UIMgr.PrepareUIAsync(UIFlag.none);
            prepare.MoveNext();
            Assert.True(UIMgr.IsUICaching(UIFlag.none));
            Steps.Drain(prepare);
            Assert.False(UIMgr.IsUICaching(UIFlag.none));
            Assert.Null(UIMgr.GetUIWnd(UIFlag.none));
        }
    }
}
