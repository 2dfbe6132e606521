/*
 * Opens the secretary window and checks its push and side-quest tabs. The push test fills
 * PushFuncData directly. The quest tests feed the quest static table and the quest lists through
 * Reply: the Quest helper writes table entries, and SideQuests reads row titles back from the
 * window. Each test restores the static data it set in a finally block, so later tests start
 * empty.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.MiShu;
using PrideLor.Client.Logic.MiShu;
using PrideLor.Client.Network;
using PrideLor.Client.Network.MiShu;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.MiShu
{
    public class MiShuWindowTests : WindowTestBase
    {
        // The push tab lists each pushed function in a row of its own, and a row's go-to button
        // takes the player to the function: the cat treasure asks for its info.
        [Fact]
        public void ThePushTabListsEachFunctionAndGoesToIt()
        {
            // The second argument is false both here and in the clearing call in the finally
            // block.
            PushFuncData.InitFuncDicData(new List<PushFunctionInfo>
            {
                new PushFunctionInfo { m_functionID = 1, m_strName = "Treasure", m_JumpType = JumpType.Target_CatTreasure, m_completeReward = new RewardItem() },
                new PushFunctionInfo { m_functionID = 2, m_strName = "Welfare", m_JumpType = JumpType.Target_Welfare, m_completeReward = new RewardItem() },
            }, false);
            try
            {
                UIMgr.ShowUISync(UIFlag.ui_mishu, null, UIFlag.ui_world);
                Tap(UIFlag.ui_mishu, "", "OnClickPushFunc");
                Frame();
                PushFuncItem[] rows = UIMgr.GetUIWnd(UIFlag.ui_mishu).GetComponentsInChildren<PushFuncItem>();
                Assert.Equal(2, rows.Length);
                Assert.Equal("Welfare", rows[1].transform.Find("m_TitleLbl").GetComponent<UILabel>().text);
                // The first row is the cat treasure function. Its go-to button sends
                // GetCatTreasureInfo, whose first byte must be 1.
                rows[0].gameObject.SendMessage("OnClickGoToBtn");
                Assert.Equal(1, Request(GameMsgType.MSG_C2S_GetCatTreasureInfo).GetByte());
            }
            finally
            {
                // Passing null clears the pushed functions.
                PushFuncData.InitFuncDicData(null, false);
            }
        }

        // The server's quest table names the side quests' kinds; the branch selector offers them,
        // and a kind chosen lists its own quest alone.
        [Fact]
        public void TheBranchSelectorsChoiceListsTheSideQuestsOfItsKind()
        {
            // The table body is built first so its length can lead the static-data reply. Its
            // bytes then follow one at a time.
            NetWriteBuffer table = LogicNet.Body(b => b.PutUShort(2), Quest(1, "Join a Group", 6), Quest(2, "Find a Partner", 7));
            Reply(GameMsgType.MSG_S2C_SendQuestNewStaticBinData, b => b.PutBool(true), b => b.PutUInt((uint)table.Length), b => System.Array.ForEach(table.ToArray(), b.PutByte));
            // A quest list with two entries, each made of its id, a state byte of 3 and the
            // Zeros(3) filler.
            Reply(GameMsgType.MSG_S2C_GetQuestListResult, b => b.PutUShort(2), b => b.PutUShort(1), b => b.PutByte(3), LogicNet.Zeros(3), b => b.PutUShort(2), b => b.PutByte(3), LogicNet.Zeros(3));
            try
            {
                UIMgr.ShowUISync(UIFlag.ui_mishu, null, UIFlag.ui_world);
                Tap(UIFlag.ui_mishu, "", "OnClickSideQuest");
                Frame();
                // Before any kind is chosen, both side quests show.
                Assert.Equal(2, SideQuests().Count);
                PopListItem[] options = Part<PopListPanel>(UIFlag.ui_mishu, "m_branchSelector").GetComponentsInChildren<PopListItem>();
                // Options 1 and 2 pick the kinds 6 and 7 in table order, as the asserts show.
                options[1].SendMessage("OnClickOption");
                Frame();
                Assert.Equal(new[] { "Join a Group" }, SideQuests());
                options[2].SendMessage("OnClickOption");
                Frame();
                Assert.Equal(new[] { "Find a Partner" }, SideQuests());
            }
            finally
            {
                // An empty quest list clears the quests for later tests.
                Reply(GameMsgType.MSG_S2C_GetQuestListResult, b => b.PutUShort(0));
            }
        }

        // A quest list that comes again counts its claimable (finished) quest once.
        [Fact]
        public void AQuestListThatComesAgainCountsItsRewardOnce()
        {
            NetWriteBuffer table = LogicNet.Body(b => b.PutUShort(1), Quest(1, "Join a Group", 6));
            Reply(GameMsgType.MSG_S2C_SendQuestNewStaticBinData, b => b.PutBool(true), b => b.PutUInt((uint)table.Length), b => System.Array.ForEach(table.ToArray(), b.PutByte));
            try
            {
                // The same list arrives twice, and both counts must still be 1.
                for (int i = 0; i < 2; i++)
                {
                    // A state byte of 4, which the asserted counts treat as a quest whose reward
                    // can be claimed.
                    Reply(GameMsgType.MSG_S2C_GetQuestListResult, b => b.PutUShort(1), b => b.PutUShort(1), b => b.PutByte(4), LogicNet.Zeros(3));
                }
                Assert.Equal(1, QuestData.SideRewardCount);
                Assert.Equal(1, QuestData.HasRewardCount);
            }
            finally
            {
                Reply(GameMsgType.MSG_S2C_GetQuestListResult, b => b.PutUShort(0));
            }
        }

        // A quest of the table, of group 2 (side quests), with no conditions, goals or rewards.
        private static System.Action<NetWriteBuffer> Quest(ushort id, string name, byte kind)
        {
            // Writes the id, name, kind byte and group byte 2, then nine zeros from
            // LogicNet.Zeros(9).
            return b => { b.PutUShort(id); b.PutString(name); b.PutByte(kind); b.PutByte(2); LogicNet.Zeros(9)(b); };
        }

        /// <summary>
        /// Collects the side-quest row titles in the order the window lays them out.
        /// </summary>
        private static List<string> SideQuests()
        {
            List<string> titles = new List<string>();
            foreach (DailyQuestItem row in Part<UnityEngine.Transform>(UIFlag.ui_mishu, "m_SideQuestOverlapped").GetComponentsInChildren<DailyQuestItem>())
            {
                titles.Add(row.transform.Find("m_QuestTitle").GetComponent<UILabel>().text);
            }
            return titles;
        }
    }
}
