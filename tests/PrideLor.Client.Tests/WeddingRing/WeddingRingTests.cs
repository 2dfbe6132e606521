/*
 * Checks wedding ring state from two sources. One is the shipped tables, loaded with the required
 * resources. The other is a hand-made common ring list written into WeddingRingData's private
 * static field by reflection. Couple intimacy in CoupleData decides which rings can be claimed,
 * and ring result messages handled by WeddingRingLogic mark claims. Each test resets the main
 * player, the ring data and the intimacy in finally, because all of them are static.
 */
using System.Collections.Generic;
using System.Reflection;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Couple;
using PrideLor.Client.Data;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic.WeddingRing;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.WeddingRing
{
    public class WeddingRingTests
    {
        /// <summary>
        /// Ring result body: an error code, a flag, then the ring index; error 0 is the successful
        /// claim.
        /// </summary>
        private static NetWriteBuffer RingResult(int error, int index)
        {
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutInt(error);
            body.PutBool(false);
            body.PutInt(index);
            return body;
        }

        // The shipped ring table gives a common ring that the couple's intimacy reaches, so it can
        // be claimed, a special ring still locked, and a wedding suit whose cart row is the boy's
        // dress with the price of each valid time.
        [Fact]
        public void TheShippedTableListsAClaimableRingALockedRingAndADress()
        {
            // Required resources load, and a main player with an empty bag is set, before the ring
            // data is serialized.
            Steps.Ticking(ClientResourcesMgr.LoadRequiredResource());
            PlayerBase player = new GameObject("main").AddComponent<PlayerBase>();
            player.RoleItem = new PlayerItem();
            CommonLogicData.MainPlayer = player;
            CoupleData.m_MyCoupleInfo.m_Intimacy = 100;
            try
            {
                WeddingRingData.SerializeRingData();
                Assert.Equal(60001u, WeddingRingData.CommonRingList[0].m_RingInfoBase.RingID);
                Assert.Equal(CommonRingReceiveState.CanReceive, WeddingRingData.CommonRingList[0].m_ReceiveState);
                Assert.Equal(SpecialRingReceiveState.Locked, WeddingRingData.SpecialRingList[0].m_ReceiveState);
                // With true as the second argument, the first dress gives a single cart row, whose
                // exchange item and three costs are checked.
                List<WeddingCartInfo> cart = WeddingCartInfo.CreateWeddingCartInfos(StaticData.WeddingDressDataMgr.WeddingDressList[0], true);
                Assert.Equal(10101u, Assert.Single(cart).m_nExchangItemId);
                Assert.Equal(new List<int> { 1, 2, 5 }, cart[0].m_nCost);
            }
            finally
            {
                CommonLogicData.MainPlayer = null;
                WeddingRingData.ClearData();
                CoupleData.m_MyCoupleInfo.m_Intimacy = 0;
            }
        }

        // Claiming a common ring marks it received; of the rings the couple's intimacy reaches,
        // only the next one can be claimed. A failed claim changes nothing.
        [Fact]
        public void ClaimedCommonRingLetsOnlyTheNextRingBeClaimed()
        {
            // Rings 1 to 3 need intimacy 100, 300 and 400; at 500 all three are reached, yet after
            // ring 1 is claimed only ring 2 becomes claimable and ring 3 stays unclaimable.
            List<WeddingCommonRing> rings = new List<WeddingCommonRing>();
            uint[] intimacy = { 100, 300, 400 };
            for (int i = 0; i < intimacy.Length; i++)
            {
                rings.Add(new WeddingCommonRing { m_RingInfoBase = new WeddingCommonRingBase { Index = i + 1, Intimacy = intimacy[i] } });
            }
            // The field is private and static, so reflection sets it here and finally sets it back
            // to null.
            FieldInfo list = typeof(WeddingRingData).GetField("m_CommonRingList", BindingFlags.NonPublic | BindingFlags.Static);
            list.SetValue(null, rings);
            CoupleData.m_MyCoupleInfo.m_Intimacy = 500;
            NetMsgObserver observer = new NetMsgObserver();
            WeddingRingLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            try
            {
                // Error 3 for index 1 leaves the first ring at None.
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
