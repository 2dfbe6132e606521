/*
 * Delivers one MEDAL_GETINFO entry through MedalLogic's handler. It then checks that MedalData
 * stores the entry under its id and that CheckEmptyIDs returns only the ids still unknown. The
 * static medal data is cleared at the end.
 */
using PrideLor.Client.Logic.Medal;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.Medal
{
    public class MedalTests
    {
    
        [Fact]
        public void MedalInfoReplyLeavesOnlyTheUnknownIdsToAskFor()
        {
            NetMsgObserver observer = new NetMsgObserver();
            MedalLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer body = new NetWriteBuffer();
            // A count of 1, then one entry: id 31, an int, the name, the icon name and a byte.
            body.PutUShort(1);
            body.PutInt(31);
            body.PutInt(2);
            body.PutString("Star");
            body.PutString("medal_31");
            body.PutByte(1);
            LogicNet.Deliver(GameMsgType.MSG_S2C_GET_MEDALINFO, body);
            observer.Disable();
            Assert.Equal("Star", MedalData.GetMedalInfo(31).m_strName);
            // From 31, 32, 0, 32: 31 is known and dropped, 0 is dropped, and 32 appears once
            // although it is listed twice.
            Assert.Equal(new System.Collections.Generic.List<int> { 32 }, MedalData.CheckEmptyIDs(new System.Collections.Generic.List<int> { 31, 32, 0, 32 }));
            MedalData.ClearAllMedalData();
        }
    }
}
