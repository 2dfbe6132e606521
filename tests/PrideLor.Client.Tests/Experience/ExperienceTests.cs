/*
 * Checks that the experience logic, registered on its own observer, reads an experience card
 * notify into ExperienceData: item 7001 is marked used, the used time is 2 and the countdown is
 * 60. The observer is enabled only while the message is delivered, and the static data is cleared
 * afterwards.
 */
using PrideLor.Client.Logic.Experience;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.Experience
{
    public class ExperienceTests
    {
        [Fact]
        public void ExperienceCardNotifyStoresTheCardAndCountdown()
        {
            NetMsgObserver observer = new NetMsgObserver();
            ExperienceLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutUShort(1);
            body.PutUInt(7001);
            body.PutUShort(2);
            body.PutUInt(60);
            LogicNet.Deliver(GameMsgType.MSG_S2C_ExperienceCardInfoNotify, body);
            observer.Disable();
            Assert.True(ExperienceData.m_ExperienceCardInfo.HasUsedItem(7001));
            Assert.Equal(2, ExperienceData.m_ExperienceCardInfo.m_HasUsedTime);
            Assert.Equal(60f, ExperienceData.m_fCountDownTime);
            ExperienceData.ClearData();
        }
    }
}
