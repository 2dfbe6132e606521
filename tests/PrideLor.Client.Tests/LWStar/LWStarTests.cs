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
            Assert.Contains((byte)(LWStarData.CharmLevel + 1), exam.PromoteWayList);
            try
            {
                LogicNet.Deliver(GameMsgType.MSG_S2C_LWStar_StartPromoteRes, LogicNet.Body(b => b.PutByte(0), b => b.PutUShort(1), b => b.PutInt(50000)));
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

        // A teacher's target below two groups' full curves (base 300, click 10, combo 5: 270 a
        // group): the last group's clicks are dropped, and the groups before it keep theirs.
        [Fact]
        public void ATeachersLowTargetDropsOnlyTheLastGroupsClicks()
        {
            LWStarPromoteData.InitPKConfigData(300, 10, 5);
            try
            {
                LWStarNPC npc = new LWStarNPC(700);
                int[] firstClicks = new int[3];
                for (int group = 0; group < 9; group++)
                {
                    if (group % 3 == 0)
                    {
                        firstClicks[group / 3] = npc.OnGetNPCClickInfo(0).m_nClickScore;
                    }
                    npc.OnGetNPCGroupPointInfo(group % 3);
                }
                Assert.Equal(new[] { 10, 10, 0 }, firstClicks);
            }
            finally
            {
                LWStarPromoteData.InitPKConfigData(0, 0, 0);
            }
        }
    }
}
