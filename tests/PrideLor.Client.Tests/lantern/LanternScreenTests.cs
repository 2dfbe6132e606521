using System.Reflection;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Room;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Lantern
{
    public class LanternScreenTests
    {
        [Fact]
        public void TenTimesTurnsOnOnlyWithAChanceAndTenTimesTheCrystalCost()
        {
            LanternRoom_TenTimeInfo info = new GameObject("TenTime").AddComponent<LanternRoom_TenTimeInfo>();
            MethodInfo check = typeof(LanternRoom_TenTimeInfo).GetMethod("OnCheckTenTime", BindingFlags.NonPublic | BindingFlags.Instance);
            RoomData.ChangeLanternStage(1, 1, 0, 6);
            RoomData.IsTenTimes = false;
            LanternData.m_nFreeTenTimeCount = 0;
            LanternData.m_nTenTimeCount = 1;
            LanternData.m_bAlredyShowTips = false;
            try
            {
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
    }
}
