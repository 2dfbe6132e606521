/*
 * Loads the shipped resources, then checks the server's start-promotion answer. It must make the
 * first exam's first promotion detail the current way, with the DancePVE exam type and the exam's
 * NPC. Promote data and the NPC are static, so finally releases them.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.LWStar;
using PrideLor.Client.Logic.LWStar;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.LWStar
{
    public class LWStarTests : ObserverTestBase
    {
        // The shipped star table's first exam offers the trial for charm level 1; the server's
        // start of a promotion makes it the current way, danced against its NPC.
        [Fact]
        public void TheStartOfAPromotionTakesTheNextLevelsWayFromTheShippedTable()
        {
            Steps.Ticking(ClientResourcesMgr.LoadRequiredResource());
            LWStarLogic.CreateLogic(m_Observer).RegistNetMessage();
            CPromoteExamInfo exam = StaticData.LWStarDataMgr.GetPromotionItemList()[0];
            // A precondition on the shipped table: the first exam's ways include the level one
            // above the current charm level.
            Assert.Contains((byte)(LWStarData.CharmLevel + 1), exam.PromoteWayList);
            try
            {
                LogicNet.Deliver(GameMsgType.MSG_S2C_LWStar_StartPromoteRes, LogicNet.Body(b => b.PutByte(0), b => b.PutUShort(1), b => b.PutInt(50000)));
                // Assert.Same requires the very detail object from the table, not an equal copy.
                Assert.Same(exam.PromotionDetailList[0], LWStarPromoteData.sCurPromoteWay);
                Assert.Equal(ELWStarChallengeType.DancePVE, LWStarPromoteData.GetCurrentExamType());
                Assert.Equal("Teacher Lin", LWStarPromoteData.sCurrentNpc.NpcName);
            }
            finally
            {
                LWStarPromoteData.ReleaseData();
                LWStarPromoteData.sCurrentNpc = null;
            }
        }
    }
}
