/*
 * Checks two lantern rules. The ten-times switch in a lantern room turns on only with a ten-times
 * chance left and enough crystals for ten times the stage's cost. The VIP crystal offer reply
 * fills in the trade counts and money type. Both tests reset the static data they set.
 */
using System.Reflection;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Lantern
{
    public class LanternTests
    {
        [Fact]
        public void TenTimesTurnsOnOnlyWithAChanceAndTenTimesTheCrystalCost()
        {
            LanternRoom_TenTimeInfo info = new GameObject("TenTime").AddComponent<LanternRoom_TenTimeInfo>();
            // OnCheckTenTime is called through reflection. Whether it turned on is read from
            // m_bAlredyShowTips.
            MethodInfo check = typeof(LanternRoom_TenTimeInfo).GetMethod("OnCheckTenTime", BindingFlags.NonPublic | BindingFlags.Instance);
            // The last argument, 6, makes the crystal threshold 60, which is ten times 6.
            RoomData.ChangeLanternStage(1, 1, 0, 6);
            RoomData.IsTenTimes = false;
            // With no free chance and one paid chance, only the crystal count decides.
            LanternData.m_nFreeTenTimeCount = 0;
            LanternData.m_nTenTimeCount = 1;
            LanternData.m_bAlredyShowTips = false;
            try
            {
                // 59 is one short of 60, so nothing turns on. 60 is exactly enough.
                LanternData.m_CurCrystalCount = 59;
                check.Invoke(info, null);
                Assert.False(LanternData.m_bAlredyShowTips);

                LanternData.m_CurCrystalCount = 60;
                check.Invoke(info, null);
                Assert.True(LanternData.m_bAlredyShowTips);
            }
            finally
            {
                LanternData.m_nTenTimeCount = 0;
                LanternData.m_CurCrystalCount = 0;
                LanternData.m_bAlredyShowTips = false;
                RoomData.ChangeLanternStage(0, 0, 0, 0);
                Object.Destroy(info.gameObject);
            }
        }

        [Fact]
        public void LanternCrystalOfferStoresTheVipTradeCounts()
        {
            NetMsgObserver observer = new NetMsgObserver();
            LanternLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer body = new NetWriteBuffer();
            // A ushort 0 first, then the max count 5, the current count 2 and the money type 3.
            body.PutUShort(0);
            body.PutUInt(5);
            body.PutUInt(2);
            body.PutByte(3);
            LogicNet.Deliver(GameMsgType.MSG_S2C_GetVipBuyCrystalInfoResult, body);
            observer.Disable();
            Assert.Equal(5u, LanternData.m_CrystalTradeVipMaxCount);
            Assert.Equal(2u, LanternData.m_CrystalTradeVipCurCount);
            Assert.Equal(3, LanternData.m_CrystallTradeMoneyType);
            LanternData.m_CrystalTradeVipMaxCount = 0;
            LanternData.m_CrystalTradeVipCurCount = 0;
            LanternData.m_CrystallTradeMoneyType = 0;
        }
    }
}
