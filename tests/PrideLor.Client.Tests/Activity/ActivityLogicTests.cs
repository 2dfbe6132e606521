using PrideLor.Client.Logic.LuckyToFlip;
using PrideLor.Client.Logic.Rank;
using PrideLor.Client.Logic.Signin;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.Activity
{
    public class ActivityLogicTests
    {
        [Fact]
        public void TopOneReplyGivesTheRankingModelsTheirTypeAndRow()
        {
            NetMsgObserver observer = new NetMsgObserver();
            RankingLogic.CreatLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer body = new NetWriteBuffer();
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
            Assert.Equal(RankingType.HonorDance, RankingData.GetModelInfoList()[1].m_rankType);
            Assert.Equal(102u, RankingData.GetModelInfoList()[1].m_rankInfo.SmallRoleId);
        }

        [Fact]
        public void LuckyPlayerListReachesTheFlipData()
        {
            NetMsgObserver observer = new NetMsgObserver();
            LuckyToFlipLoigc.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutUShort(1);
            body.PutString("Lily");
            body.PutUInt(2001);
            body.PutUShort(3);
            body.PutByte(1);
            body.PutUInt(50);
            body.PutUInt(0);
            LogicNet.Deliver(GameMsgType.MSG_S2C_LuckyPlayerInfo, body);
            observer.Disable();
            Assert.Single(LuckyToFlipData.LuckyPlayerInfoList);
            Assert.Equal("Lily", LuckyToFlipData.LuckyPlayerInfoList[0].m_strPlayerName);
            Assert.Equal(2001u, LuckyToFlipData.LuckyPlayerInfoList[0].m_TypeId);
        }

        [Fact]
        public void CheckInInfoFillsTheSigninData()
        {
            NetMsgObserver observer = new NetMsgObserver();
            SigninLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutString("help");
            body.PutUInt(86400u * 10 + 3600);
            body.PutUInt(9);
            body.PutUInt(86400u * 9);
            body.PutInt(2);
            body.PutUShort(0);
            body.PutUShort(0);
            body.PutUShort(0);
            LogicNet.Deliver(GameMsgType.MSG_S2C_GetCheckInInfoResult, body);
            observer.Disable();
            Assert.Equal(9u, SigninData.AlreadySigned);
            Assert.True(SigninData.IsnotSigned);
            Assert.Equal(2, SigninData.CurrentAccumulatedDay);
        }
    }
}
