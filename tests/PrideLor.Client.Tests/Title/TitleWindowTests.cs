/*
 * Checks the title window against the shipped title table. A reply owning one title is fed to
 * TitleData. The window must then list both table titles with their lock states, and the first
 * row's preview button must ask to wear title 1. TitleData is cleared in finally, so the owned
 * title does not reach other tests.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Logic.Title;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Title
{
    public class TitleWindowTests : WindowTestBase
    {
        // The shipped title table lists both titles under the tab of every title; the owned
        // title's row shows no lock, the other's does, and a row's use asks to wear its title.
        [Fact]
        public void TheWindowListsTheShippedTitlesAndARowAsksToWearItsTitle()
        {
            Steps.Ticking(ClientResourcesMgr.LoadRequiredResource());
            // The body is read in the order it is written: a UInt 0, a count of 1, then one entry
            // made of 2 and -1.
            TitleData.SeriaLizeTitle(new NetReadBuffer(LogicNet.Body(b => b.PutUInt(0), b => b.PutUShort(1), b => b.PutUInt(2), b => b.PutInt(-1)).ToArray()));
            try
            {
                UIWnd wnd = TestWindows.Show<UITitleCtrl>(UIFlag.ui_title, null);
                Frame();
                List<string> names = new List<string>();
                List<bool> locked = new List<bool>();
                foreach (UITitleItem row in wnd.transform.Find("m_TitleList/m_DragGrid").GetComponentsInChildren<UITitleItem>())
                {
                    names.Add(row.transform.Find("m_LName").GetComponent<UILabel>().text);
                    locked.Add(row.transform.Find("m_SpriteLock").gameObject.activeSelf);
                }
                Assert.Equal(new[] { "Rising Star", "Dance Queen" }, names);
                // Only the second row's lock is hidden, which matches the single owned entry in
                // the body above.
                Assert.Equal(new[] { true, false }, locked);

                // The tap goes to the first row found under the clone name, and the change request
                // carries that row's title 1.
                Tap(UIFlag.ui_title, "m_TitleList/m_DragGrid/UITitleItem(Clone)/m_PreviewBtn", "OnClick");
                Assert.Equal(1u, Request(GameMsgType.MSG_C2S_ChangeTitle).GetUInt());
            }
            finally
            {
                TitleData.ClearData();
            }
        }
    }
}
