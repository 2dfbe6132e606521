/*
 * Tests the love-fund logic by feeding it server messages and reading the static LoveFundData. One
 * test delivers a fund config and a reward result, then checks the collected and remaining totals
 * from CalculateMB. The other checks that investor counts apply only when error-free and that a
 * reward request goes out on the wire. Static values that the handlers read are set first.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.LoveFund;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.LoveFund
{
    public class LoveFundTests : ObserverTestBase
    {
        // The fund window's rows come from the fund's table; its collected and remaining M count
        // the investment's return and the hold-time rewards as they are taken.
        [Fact]
        public void TakenRewardsMoveFromRemainingToCollected()
        {
            NetMsgObserver observer = new NetMsgObserver();
            observer.Enable();
            try
            {
                // The data is static, so the investor count and invest state are set before the
                // config arrives; CurInvestState decides whether rewards can be taken.
                LoveFundLogic.CreateLogic(observer).RegistNetMessage();
                LoveFundData.AllCount = 0;
                LoveFundData.CurInvestState = FundInvestState.HasInvestReward;
                NetWriteBuffer body = new NetWriteBuffer();
                // The two leading values, 500 and 600, come before the row count; 600 is what the
                // remaining total later shows.
                body.PutUInt(500);
                body.PutUInt(600);
                body.PutUShort(2);
                // Each row is one uint, then one byte, then four uints, in the order the config
                // reader takes them.
                foreach (uint[] row in new[] { new uint[] { 1, 2, 0, 3600, 40, 0 }, new uint[] { 2, 1, 5, 0, 0, 70 } })
                {
                    body.PutUInt(row[0]);
                    body.PutByte((byte)row[1]);
                    for (int i = 2; i < 6; i++)
                    {
                        body.PutUInt(row[i]);
                    }
                }
                body.PutUShort(0);
                LogicNet.Deliver(GameMsgType.MSG_S2C_GetInvestmentConfige, body);
                // Right after the config, the first row is not yet receivable.
                Assert.Equal(FundReceiveState.CanNotReceive, LoveFundData.CountList[0].m_FundState);

                body = new NetWriteBuffer();
                // A result of 0 followed by the id 1 reports the reward of row 1 as taken.
                body.PutByte(0);
                body.PutUInt(1);
                LogicNet.Deliver(GameMsgType.MSG_S2C_GetInvestmentRewardResult, body);
                uint got, remain;
                LoveFundData.CalculateMB(out got, out remain);

                Assert.Single(LoveFundData.DurationList);
                Assert.Equal(40u, got);
                // Worked numbers: taking row 1 puts its 40 into collected, while remaining stays
                // at 600 and is not reduced.
                Assert.Equal(600u, remain);
            }
            finally
            {
                observer.Disable();
            }
        }

        [Fact]
        public void LoveFundKeepsTheInvestorCountOnlyWithoutErrorAndAsksForRewards()
        {
            // m_Observer comes from ObserverTestBase, and the loopback sends through it, so the
            // handlers registered here receive what the server writes.
            LoveFundLogic.CreateLogic(m_Observer).RegistNetMessage();
            using (Loopback server = new Loopback(m_Observer))
            {
                NetWriteBuffer body = new NetWriteBuffer();
                body.PutByte(0);
                body.PutUInt(12);
                server.Send(GameMsgType.MSG_S2C_InvestorsCountResult, body);
                body = new NetWriteBuffer();
                body.PutByte(1);
                body.PutUInt(99);
                // The second result has a nonzero error byte, so its count of 99 must be ignored
                // and 12 kept.
                server.Send(GameMsgType.MSG_S2C_InvestorsCountResult, body);
                Assert.Equal(12u, LoveFundData.AllCount);

                LoveFundLogic.RequestReceiveReward(3);
                // The request carries the reward id as a uint.
                Assert.Equal(3u, server.Next(GameMsgType.MSG_C2S_GetInvestmentReward).GetUInt());
            }
        }
    }
}
