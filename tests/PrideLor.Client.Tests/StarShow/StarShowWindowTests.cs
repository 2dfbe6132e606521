using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.StarShow
{
    public class StarShowWindowTests : PlaceholderWindowTestBase
    {
        /// <summary>The places of the window's parts at the paths that show.</summary>
        private static List<int> Showing(UIWnd wnd, string path)
        {
            List<int> showing = new List<int>();
            for (int i = 0; i < 4; i++)
            {
                if (wnd.transform.Find(string.Format(path, i)).gameObject.activeSelf)
                {
                    showing.Add(i);
                }
            }
            return showing;
        }

        // A star show tab shows its own table alone (the headlines), and the hall of fame opens on
        // its first tab's window alone (the event book).
        [Fact]
        public void ATabShowsItsOwnTableOnly()
        {
            using (Loopback wire = new Loopback())
            {
                UIWnd show = TestWindows.Show<StarShowCtrl>(UIFlag.ui_starshow, new StarShowParam { m_IsShowScene = true });
                Engine.Tick(0.03f);
                show.transform.Find("m_Tabs[0]").SendMessage("OnClick");
                Assert.Equal(new List<int> { 0 }, Showing(show, "m_Tables[{0}]"));

                UIWnd fame = TestWindows.Show<UILWStar_Ctrl>(UIFlag.ui_lwstar, new LWStarParam(false, false, UIFlag.ui_world));
                Assert.Equal(new List<int> { 3 }, Showing(fame, "mTabUIDic/m_KVList[{0}]/m_Value"));
            }
        }
    }
}
