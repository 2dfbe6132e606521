using System.Collections.Generic;
using System.Reflection;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Couple;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Logic.WeddingRing;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.WeddingRing
{
    public class WeddingRingTests
    {
        private static NetWriteBuffer RingResult(int error, int index)
        {
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutInt(error);
            body.PutBool(false);
            body.PutInt(index);
            return body;
        }

        // Claiming a common ring marks it received; of the rings the couple's intimacy reaches,
        // only the next one can be claimed. A failed claim changes nothing.
        [Fact]
        public void ClaimedCommonRingLetsOnlyTheNextRingBeClaimed()
        {
            List<WeddingCommonRing> rings = new List<WeddingCommonRing>();
            uint[] intimacy = { 100, 300, 400 };
            for (int i = 0; i < intimacy.Length; i++)
            {
                rings.Add(new WeddingCommonRing { m_RingInfoBase = new WeddingCommonRingBase { Index = i + 1, Intimacy = intimacy[i] } });
            }
            FieldInfo list = typeof(WeddingRingData).GetField("m_CommonRingList", BindingFlags.NonPublic | BindingFlags.Static);
            list.SetValue(null, rings);
            CoupleData.m_MyCoupleInfo.m_Intimacy = 500;
            NetMsgObserver observer = new NetMsgObserver();
            WeddingRingLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            try
            {
                LogicNet.Deliver(GameMsgType.MSG_S2C_GetWeddingRingResult, RingResult(3, 1));
                Assert.Equal(CommonRingReceiveState.None, rings[0].m_ReceiveState);
                LogicNet.Deliver(GameMsgType.MSG_S2C_GetWeddingRingResult, RingResult(0, 1));
                Assert.Equal(CommonRingReceiveState.HasReceive, rings[0].m_ReceiveState);
                Assert.Equal(CommonRingReceiveState.CanReceive, rings[1].m_ReceiveState);
                Assert.Equal(CommonRingReceiveState.CanNotReceive, rings[2].m_ReceiveState);
            }
            finally
            {
                observer.Disable();
                list.SetValue(null, null);
                CoupleData.m_MyCoupleInfo.m_Intimacy = 0;
            }
        }
    }
}
