using PrideLor.Client.Logic.Child;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.Child
{
    public class ChildTests
    {
        private static NetWriteBuffer Rename(byte result, string name)
        {
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutByte(result);
            body.PutUInt(7);
            body.PutString(name);
            return body;
        }

        [Fact]
        public void HomeChildIsRenamedOnlyWhenTheServerAccepts()
        {
            NetMsgObserver observer = new NetMsgObserver();
            ChildLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer home = new NetWriteBuffer();
            home.PutUShort(1);
            home.PutUInt(1);
            home.PutUInt(7);
            home.PutUInt(0);
            home.PutString("Ann");
            home.PutBool(false);
            home.PutUShort(1);
            home.PutUInt(0);
            home.PutUShort(0);
            LogicNet.Deliver(GameMsgType.MSG_S2C_GetHomeInfoRes, home);
            LogicNet.Deliver(GameMsgType.MSG_S2C_ChangeChildNameRes, Rename(1, "Bea"));
            Assert.Equal("Ann", ChildData.GetAttrByIndex(0).StrChildName);
            LogicNet.Deliver(GameMsgType.MSG_S2C_ChangeChildNameRes, Rename(0, "Bea"));
            observer.Disable();
            Assert.Equal("Bea", ChildData.GetAttrByIndex(0).StrChildName);
            ChildData.SerializeHomeInfo(null);
        }
    }
}
