using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.Start
{
    public class StartTests
    {
        [Fact]
        public void GuideStepReplyFillsTheGuideData()
        {
            NetMsgObserver observer = new NetMsgObserver();
            NewGudieLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutBool(true);
            body.PutByte(3);
            body.PutUShort(2);
            body.PutUInt(5);
            body.PutUInt(7);
            LogicNet.Deliver(GameMsgType.MSG_S2C_GuideStepRes, body);
            observer.Disable();
            Assert.Equal((NewGuideStep)3, NewGuideData.m_NewGuideStep);
            Assert.Equal(5u, NewGuideData.m_NewGuideParam);
            Assert.True(NewGuideData.m_GuideStepComplete);
        }

        [Fact]
        public void CatWalkRankReplyReachesTheRankData()
        {
            NetMsgObserver observer = new NetMsgObserver();
            CatWalkLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutUInt(1);
            body.PutUInt(40);
            body.PutUInt(6);
            body.PutUShort(0);
            LogicNet.Deliver(GameMsgType.MSG_S2C_TShow_GetRankListRes, body);
            observer.Disable();
            Assert.Equal(6u, CatWalkRankData.SelfGroupRank);
            Assert.Equal(40u, CatWalkRankData.MaxRankCount);
            CatWalkRankData.ReleaseRankData();
        }
    }
}
