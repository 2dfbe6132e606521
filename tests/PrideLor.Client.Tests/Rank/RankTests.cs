/*
 * Tests the ranking logic and the ranking window. The top-one reply fills RankingData's model
 * list, pairing each ranking type with a row in order. The window test follows the request chain:
 * opening the window asks for ranking types, going to the list asks again, and the types reply
 * leads to a data request for ranking 2. The page reply then fills the detail rows. WindowServer
 * captures the client's outgoing messages, and Next reads the next one of a given type.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Rank;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.Rank
{
    public class RankTests
    {
        [Fact]
        public void TopOneReplyGivesTheRankingModelsTheirTypeAndRow()
        {
            NetMsgObserver observer = new NetMsgObserver();
            RankingLogic.CreatLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer body = new NetWriteBuffer();
            // The body is a count of 2 with two ranking types, then a count of 2 rows; each row is
            // rank, a zero byte, ID 100 + rank, a zero byte and a zero uint.
            body.PutByte(2);
            body.PutByte((byte)RankingType.TrumpetKing);
            body.PutByte((byte)RankingType.HonorDance);
            body.PutByte(2);
            for (ushort rank = 1; rank <= 2; rank++)
            {
                body.PutUShort(rank);
                body.PutByte(0);
                body.PutUInt(100u + rank);
                body.PutByte(0);
                body.PutUInt(0);
            }
            LogicNet.Deliver(GameMsgType.MSG_S2C_GetTopOneInfoResult, body);
            observer.Disable();
            Assert.Equal(2, RankingData.GetModelInfoList().Count);
            // The second model pairs the second type, HonorDance, with the rank-2 row, whose ID
            // was 100 + 2 = 102.
            Assert.Equal(RankingType.HonorDance, RankingData.GetModelInfoList()[1].m_rankType);
            Assert.Equal(102u, RankingData.GetModelInfoList()[1].m_rankInfo.SmallRoleId);
        }

        /// <summary>
        /// Builds a ranking-types reply with one entry named "Upgrade"; the data request that
        /// follows it carries 2.
        /// </summary>
        private static NetWriteBuffer Types()
        {
            NetWriteBuffer types = new NetWriteBuffer();
            types.PutUShort(0);
            types.PutUShort(1);
            types.PutByte(1);
            types.PutByte(2);
            types.PutString("Upgrade");
            types.PutBool(false);
            types.PutByte(0);
            types.PutString(string.Empty);
            types.PutString(string.Empty);
            types.PutBool(true);
            return types;
        }

        [Fact]
        public void TheRankListAsksForTheChosenRankingsPageAndShowsItsRows()
        {
            using (WindowServer server = new WindowServer())
            {
                UIRankingControl wnd = TestWindows.Show<UIRankingControl>(UIFlag.ui_ranking, null);
                // Opening the window sends a types request, read here so the next one can be
                // matched.
                server.Next(GameMsgType.MSG_C2S_GetRankingTypes);
                wnd.gameObject.SendMessage("OnClick_gotoRankList");
                // Going to the rank list asks for the types again before any reply is given.
                server.Next(GameMsgType.MSG_C2S_GetRankingTypes);
                LogicNet.Deliver(GameMsgType.MSG_S2C_GetRankingTypesSuc, Types());
                // The data request's first byte is 2, the ranking taken from the types reply.
                Assert.Equal(2, server.Next(GameMsgType.MSG_C2S_GetRankingDatas).GetByte());

                // A page of two rows: a player, then a couple.
                NetWriteBuffer page = new NetWriteBuffer();
                page.PutUShort(0);
                page.PutUShort(0);
                page.PutUShort(1);
                // The byte 2 is the number of rows that follow.
                page.PutByte(2);
                string[][] rows = { new[] { "1", "Adam", "30" }, new[] { "Bob", "Eve", "520" } };
                for (int row = 0; row < rows.Length; row++)
                {
                    page.PutUShort((ushort)(row + 1));
                    // Each row has its rank, a count of 3 data strings and the strings, 3001, then
                    // the number of people and each person's fields.
                    page.PutByte(3);
                    System.Array.ForEach(rows[row], page.PutString);
                    page.PutUInt(3001);
                    page.PutByte((byte)(row + 1));
                    // Row 0 has one person and row 1 has two, so the second row is the couple.
                    for (int person = 0; person <= row; person++)
                    {
                        page.PutUInt(3001u + (uint)person);
                        page.PutByte((byte)(person + 1));
                        page.PutByte(0);
                        page.PutBool(false);
                        page.PutUShort(0);
                        page.PutUShort(0);
                        page.PutUInt(0);
                        page.PutUInt(0);
                    }
                    page.PutUInt(0);
                }
                LogicNet.Deliver(GameMsgType.MSG_S2C_GetRankingDatasSuc, page);
                RankingDetailItem[] shown = wnd.GetComponentsInChildren<RankingDetailItem>();
                Assert.Equal(2, shown.Length);
                for (int row = 0; row < rows.Length; row++)
                {
                    // The rank label is "NO." followed by the row's rank, 1 and 2.
                    Assert.Equal("NO." + (row + 1), shown[row].transform.Find("m_RankLabel").GetComponent<UILabel>().text);
                    Assert.Equal(rows[row], System.Array.ConvertAll(shown[row].transform.Find("m_DataLabels").GetComponentsInChildren<UILabel>(), label => label.text));
                }
                // Only the couple row has a second person, which is shown in its m_Girls[1] slot.
                Assert.True(shown[1].transform.Find("m_Girls[1]").gameObject.activeSelf);
            }
        }
    }
}
