using PrideLor.Client.Logic.CatTreasure;
using PrideLor.Client.Logic.FashionValue;
using PrideLor.Client.Logic.MagicArray;
using PrideLor.Client.Logic.Pose;
using PrideLor.Client.Logic.RedPacket;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.LogicTests2
{
    public class FeatureLogicTests
    {
        [Fact]
        public void RedPacketKeepsTheCumulativeMbCoins()
        {
            NetMsgObserver observer = new NetMsgObserver();
            RedPacketLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutUInt(360);
            LogicNet.Deliver(GameMsgType.MSG_S2C_CumulativeMbCoinNotice, body);
            observer.Disable();
            Assert.Equal(360u, RedPacketData.s_AggreConsump);
            RedPacketData.s_AggreConsump = 0;
        }

        [Fact]
        public void MagicArrayKeepsTheExchangeCoin()
        {
            NetMsgObserver observer = new NetMsgObserver();
            MagicArrayLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutUInt(8021);
            body.PutUShort(0);
            LogicNet.Deliver(GameMsgType.MSG_S2C_RequestExchangeListRes, body);
            observer.Disable();
            Assert.Equal(8021u, MagicArrayData.m_nExchangeItemID);
            MagicArrayData.m_nExchangeItemID = 0;
        }

        [Fact]
        public void CatTreasureKeepsTheFreeShakes()
        {
            NetMsgObserver observer = new NetMsgObserver();
            CatTreasureLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutBool(false);
            body.PutBool(true);
            LogicNet.Deliver(GameMsgType.MSG_S2C_FreeCallRefresh, body);
            observer.Disable();
            Assert.False(CatTreasureData.m_MoneyIsFree);
            Assert.True(CatTreasureData.m_BindMBIsFree);
            CatTreasureData.m_BindMBIsFree = false;
        }

        [Fact]
        public void OldPlayerFashionTipsAreAskedFor()
        {
            NetMsgObserver observer = new NetMsgObserver();
            FashionValueLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            LogicNet.Deliver(GameMsgType.MSG_S2C_OldPlayerFashionTips, new NetWriteBuffer());
            observer.Disable();
            Assert.True(FashionValueData.NeedFirstFashionTips);
            FashionValueData.NeedFirstFashionTips = false;
        }

        [Fact]
        public void PosesUnlockedSinceTheLastListAreNew()
        {
            NetMsgObserver observer = new NetMsgObserver();
            PoseLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            PoseData.UpdateUnlockedPoses(new byte[] { 2 });
            PoseData.RemoveFromNewList(2);
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutUShort(2);
            body.PutByte(2);
            body.PutByte(5);
            LogicNet.Deliver(GameMsgType.MSG_S2C_UpdateUnlockedPose, body);
            observer.Disable();
            Assert.False(PoseData.IsNew(2));
            Assert.True(PoseData.IsNew(5));
            PoseData.ClearData();
        }
    }
}
