using System.Collections;
using System.Reflection;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Tips;
using UnityEngine;

namespace PrideLor.Client.Tests.UI
{
    /// <summary>
    /// The set-up and tear-down of the tests that open windows, so that what one test opens is not
    /// met by another: Install plugs the placeholder makers in over a clean screen; PutAway destroys
    /// every window (their listeners go with them, in the frame it runs), leaves no main window to
    /// come back to, drops the tips boxes that wait and takes the makers out with the placeholders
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
        }
    }
}
