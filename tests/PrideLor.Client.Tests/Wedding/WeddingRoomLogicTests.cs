using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Logic.Wedding;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.Wedding
{
    public class WeddingRoomLogicTests
    {
        // A friend's wedding notice becomes a message box entry that calls the wedding reminder.
        [Fact]
        public void FriendWeddingNoticeGoesToTheMessageBox()
        {
            NetMsgObserver observer = new NetMsgObserver();
            WeddingRoomLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            int before = MsgBoxData.NewCountAll;
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutString("Ann");
            body.PutString("Bob");
            body.PutInt(2);
            LogicNet.Deliver(GameMsgType.MSG_S2C_BlessingNotify, body);
            observer.Disable();
            Assert.Equal(before + 1, MsgBoxData.NewCountAll);
            MsgBoxData.ClearMsgBoxCache();
        }
    }
}
