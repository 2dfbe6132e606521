/*
 * Drives the VIP windows through the WindowTestBase helpers. Reply feeds a server message, Frame
 * advances the windows, Tap and SendMessage press controls, and Request returns the body of a
 * message the client sent. The first test builds the reward levels window from a status reply and
 * checks that clicking a level asks for that level's details. The second replays an item table
 * read from a login stub file, then follows a growth claim through to the reward window.
 */
using System;
using System.IO;
using System.Linq;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.VIP
{
    public class VIPWindowTests : WindowTestBase
    {
        [Fact]
        public void TheLevelsStateOpensTheWindowAndALevelAsksForItsRewards()
        {
            // The levels arrive as 2 and then 1, but the window lists level 1 first, so rows are
            // ordered by level and not by arrival.
            Reply(GameMsgType.MSG_S2C_GetUCVIPRewardStatueSuc, b => b.PutUShort(2),
                b => b.PutInt(2), b => b.PutByte(2), b => b.PutInt(1), b => b.PutByte(1));
            Frame();
            UCVIPRewardUI_Item[] levels = UIMgr.GetUIWnd(UIFlag.ui_ucvipreward).GetComponentsInChildren<UCVIPRewardUI_Item>();
            Assert.Equal(2, levels.Length);
            Assert.Equal("1", levels[0].transform.Find("m_LevelLabel").GetComponent<UILabel>().text);
            Assert.True(levels[0].transform.Find("m_CanRewardSign").gameObject.activeSelf);
            Assert.True(levels[1].transform.Find("m_HaveRewardSign").gameObject.activeSelf);

            // Clicking the second row, which is level 2, sends a detail request carrying 2.
            levels[1].SendMessage("OnClick", levels[1].gameObject);
            Assert.Equal(2, Request(GameMsgType.MSG_C2S_GetUCVIPRewardDetail).GetInt());
        }

        // The item table of the login (stubs/GameServer/login.txt) holds the money items, so the
        // VIP's daily reward of bound M shows a named row.
        [Fact]
        public void TheDailyRewardsBoundMRowIsTheLoginTablesMoneyItem()
        {
            string login = Path.Combine(Path.GetDirectoryName(Application.dataPath), "stubs", "GameServer", "login.txt");
            string line = File.ReadAllLines(login).First(l => l.StartsWith("send MSG_S2C_SynExtendItemBinData"));
            // The table is the hex text after the line's "hex:" marker; it is replayed as its
            // length followed by each byte.
            byte[] table = Convert.FromHexString(line.Substring(line.IndexOf("hex:") + 4));
            Reply(GameMsgType.MSG_S2C_SynExtendItemBinData, b => b.PutUInt((uint)table.Length), b => Array.ForEach(table, b.PutByte));
            UIMgr.ShowUISync(UIFlag.ui_vip, UIFlag.ui_world, UIFlag.ui_world);
            Frame();
            Request(GameMsgType.MSG_C2S_SendOpenVipFrom);
            Tap(UIFlag.ui_vip, "", "OnClick_GetGrowth");
            Request(GameMsgType.MSG_C2S_GetVIPExpReward);
            // The claim's success reply is delivered, and the reward window is ticked until it
            // shows, so its first goods row can be read.
            Reply(GameMsgType.MSG_S2C_GetVIPExpRewardSuc, b => b.PutInt(0), b => b.PutUShort(0), b => b.PutInt(50));
            TestWindows.TickUntilShown(UIFlag.ui_reward);
            Assert.Equal("BoundMCoin", Part<UILabel>(UIFlag.ui_reward, "m_RewardList/m_RewardsGrid/GlobUI_GoodsItem(Clone)/m_NameLabel").text);
        }
    }
}
