/*
 * Checks that the child shop window, opened over the child home, shows the money values carried by
 * the role-refresh messages replayed from the login script. The test first installs a fresh main
 * player with empty attributes so the replies have a role to fill. It always destroys that player
 * in finally, so later tests start with no main player.
 */
using System;
using System.IO;
using System.Linq;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Child
{
    public class ChildShopCtrlTests : WindowTestBase
    {
        // The money that the server stand-in's login (stubs/GameServer/login.txt) sends with the
        // role, each a message of uints, is what the child shop shows when it first opens.
        [Fact]
        public void TheChildShopShowsTheLoginsMoneyOnItsFirstOpen()
        {
            CommonLogicData.MainPlayer = new GameObject("main").AddComponent<NewPlayer>();
            CommonLogicData.MainPlayer.RoleAttr = new PlayerAttr();
            try
            {
                string login = Path.Combine(Path.GetDirectoryName(Application.dataPath), "stubs", "GameServer", "login.txt");
                // Only lines that start with the refresh send prefix are replayed. Each is split
                // on single spaces: the second word names the message type and every later word is
                // one uint field.
                foreach (string[] words in File.ReadLines(login).Where(l => l.StartsWith("send MSG_S2C_Refresh")).Select(l => l.Split(' ')))
                {
                    // Each field word loses its first four characters before parsing, so a word
                    // whose remainder is not a number throws here and fails the test.
                    Reply(Enum.Parse<GameMsgType>(words[1]), words.Skip(2).Select(w => (Action<NetWriteBuffer>)(b => b.PutUInt(uint.Parse(w.Substring(4))))).ToArray());
                }
                UIMgr.ShowUISync(UIFlag.ui_childshop, UIFlag.ui_childhome);
                // One frame lets the shown window fill its labels before they are read.
                Frame();
                Assert.Equal("1000", Part<UILabel>(UIFlag.ui_childshop, "m_lblMValue").text);
                Assert.Equal("500", Part<UILabel>(UIFlag.ui_childshop, "m_lblMbindValue").text);
                Assert.Equal("2000", Part<UILabel>(UIFlag.ui_childshop, "m_lblGValue").text);
            }
            finally
            {
                UnityEngine.Object.DestroyImmediate(CommonLogicData.MainPlayer.gameObject);
                CommonLogicData.MainPlayer = null;
            }
        }
    }
}
