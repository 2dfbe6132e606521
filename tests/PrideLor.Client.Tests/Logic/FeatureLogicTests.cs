using System.Collections.Generic;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Logic.Visitor;
using PrideLor.Client.Logic.WeddingBlessCard;
using PrideLor.Client.Network;
using PrideLor.Client.Network.MsgBox;
using PrideLor.Client.Network.Wedding;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.Logic
{
    public class FeatureLogicTests
    {
        [Fact]
        public void BlessCardStyleIsSelectedOnlyOnSuccess()
        {
            NetMsgObserver observer = new NetMsgObserver();
            BlessCardLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            BlessCardData.m_BlessCardInfo = new WeddingBlessCardInfo();
            NetWriteBuffer refused = new NetWriteBuffer();
            refused.PutInt(5);
            refused.PutInt(1);
            LogicNet.Deliver(GameMsgType.MSG_S2C_SelectBlessCardStyleResult, refused);
            Assert.Equal(0, BlessCardData.m_BlessCardInfo.m_StyleId);
            NetWriteBuffer accepted = new NetWriteBuffer();
            accepted.PutInt(5);
            accepted.PutInt(0);
            LogicNet.Deliver(GameMsgType.MSG_S2C_SelectBlessCardStyleResult, accepted);
            observer.Disable();
            Assert.Equal(5, BlessCardData.m_BlessCardInfo.m_StyleId);
            BlessCardData.m_BlessCardInfo = null;
        }

        [Fact]
        public void MsgBoxListsTheActivityNoticesAndCountsTheUnread()
        {
            NetWriteBuffer block = new NetWriteBuffer();
            block.PutUShort(3);
            uint[] ids = { 11, 12, 13 };
            byte[] types = { (byte)MsgInfoType.Sns, (byte)MsgInfoType.News, (byte)MsgInfoType.Sns };
            bool[] read = { true, false, false };
            for (int i = 0; i < 3; i++)
            {
                block.PutUInt(ids[i]);
                block.PutUInt(0);
                block.PutByte(0);
                block.PutByte(types[i]);
                block.PutBool(read[i]);
            }
            MsgBoxData.SerializeMsgBoxData(new NetReadBuffer(block.ToArray()));
            Assert.Equal(new List<uint> { 11, 13 }, MsgBoxData.GetSnsListRange(0, 5));
            Assert.Null(MsgBoxData.GetSnsListRange(2, 5));
            Assert.Equal(1, MsgBoxData.NewCountAll);
            MsgBoxData.ClearMsgBoxCache();
        }
        [Fact]
        public void TouristRewardIsKeptOnlyWhenTheClaimSucceeds()
        {
            NetMsgObserver observer = new NetMsgObserver();
            VisitorLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            foreach (byte result in new byte[] { 3, 0 })
            {
                NetWriteBuffer body = new NetWriteBuffer();
                body.PutByte(result);
                body.PutUShort(0);
                body.PutInt(50 + result);
                body.PutInt(7);
                LogicNet.Deliver(GameMsgType.MSG_S2C_GetTouristRewardSuc, body);
                Assert.Equal(result, VisitorRewardData.ResultType);
                Assert.Equal(result == 0 ? 50 : 0, VisitorRewardData.Money);
            }
            observer.Disable();
            VisitorRewardData.ClearVisitorData();
        }
    }
}
