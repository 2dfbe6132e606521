using System.Collections;
using System.Reflection;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Tips;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Support
{
    /// <summary>
    /// The set-up and tear-down of the tests that open windows, so that what one test opens is not
    /// met by another: Install plugs the placeholder makers in over a clean screen; PutAway destroys
    /// every window (their listeners go with them, in the frame it runs), leaves no main window to
    /// come back to, drops the tips boxes that wait and the photos' requests that no reply ended
    /// (a role still asked for is not asked again), and takes the makers out with the placeholders
    /// they made.
    /// </summary>
    public static class TestWindows
    {
        /// <summary>The tips boxes waiting in turn, the first on screen.</summary>
        public static ICollection Boxes
        {
            get { return (ICollection)typeof(TipsBoxMgr).GetField("s_Boxes", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); }
        }

        public static void Install()
        {
            PutAway();
            Placeholder.Install();
        }

        public static void PutAway()
        {
            UIMgr.DestoryAllUI();
            UIMgr.SetMainUI(UIFlag.none);
            Boxes.GetType().GetMethod("Clear").Invoke(Boxes, null);
            Engine.PlaceholderMaker = null;
            ((IDictionary)typeof(Resources).GetField("s_Placeholders", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            Engine.LevelMaker = null;
            Engine.Tick(0.01f);
            GlobUIPhotoManager.ClearData();
        }

        public static T Show<T>(UIFlag flag, object exData) where T : UIWnd
        {
            UIMgr.ShowUISync(flag, exData);
            Assert.True(UIMgr.IsUIShowing(flag));
            return (T)UIMgr.GetUIWnd(flag);
        }

        /// <summary>A window's child (a serialized part) by its path, with its component.</summary>
        public static T Part<T>(UIWnd wnd, string path) where T : Component
        {
            return wnd.transform.Find(path).GetComponent<T>();
        }

        /// <summary>A window's child by its path.</summary>
        public static GameObject Part(UIWnd wnd, string path)
        {
            return wnd.transform.Find(path).gameObject;
        }

        /// <summary>The text of the label at the path in the window.</summary>
        public static string Text(UIWnd wnd, string path)
        {
            return Part(wnd, path).GetComponent<UILabel>().text;
        }

        /// <summary>Ticks the engine until the window shows (at most 300 frames), which must then show.</summary>
        public static UIWnd TickUntilShown(UIFlag flag)
        {
            for (int i = 0; i < 300 && !UIMgr.IsUIShowing(flag); i++)
            {
                Engine.Tick(0.033f);
            }
            Assert.True(UIMgr.IsUIShowing(flag));
            return UIMgr.GetUIWnd(flag);
        }
    }
}
