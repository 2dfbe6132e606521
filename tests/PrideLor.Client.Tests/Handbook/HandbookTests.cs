using PrideLor.Client.Logic.Handbook;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.Handbook
{
    public class HandbookTests : ObserverTestBase
    {
        [Fact]
        public void HandbookTableIsCompleteOnlyWithItsLastPart()
        {
            HandbookLogic.CreateLogic(m_Observer).RegistNetMessage();
            HandbookData.DestroyData();

            SendHandbookPart(1001, 7, false);
            Assert.False(HandbookData.HasGetHandbookInfo);
            SendHandbookPart(1002, 9, true);

            Assert.True(HandbookData.HasGetHandbookInfo);
            Assert.Equal(7, HandbookData.GetCollectmount(1001));
            Assert.Equal(9, HandbookData.GetCollectmount(1002));
        }

        private void SendHandbookPart(uint itemType, uint collected, bool isEnd)
        {
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutUShort(1);
            body.PutUInt(itemType);
            body.PutUInt(0);
            body.PutUInt(0);
            body.PutUInt(collected);
            body.PutBool(isEnd);
            LogicNet.Deliver(GameMsgType.MSG_S2C_RequestHandbookCostumeInfo, body);
        }
    }
}
