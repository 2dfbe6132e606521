using System.Collections.Generic;
using System.Reflection;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Amusement;
using Xunit;

namespace PrideLor.Client.Tests.Amusement
{
    public class AmusementHallTests
    {
        [Fact]
        public void HallListsCreatableScenesFirstThenByVipRankThenById()
        {
            List<AmusementSceneData> scenes = StaticData.AmusementMgr.GetAllAmusementSceneList();
            scenes.Add(new AmusementSceneData { m_SceneID = 3 });
            scenes.Add(new AmusementSceneData { m_SceneID = 2, m_vipRank = 2 });
            scenes.Add(new AmusementSceneData { m_SceneID = 1 });
            MethodInfo sort = typeof(AmusementHall_TypeList).GetMethod("GetAmusementSceneList", BindingFlags.NonPublic | BindingFlags.Instance);
            List<AmusementSceneData> sorted = (List<AmusementSceneData>)sort.Invoke(new AmusementHall_TypeList(), null);
            List<int> ids = sorted.ConvertAll(s => s.m_SceneID);
            scenes.Clear();
            // Without a valid VIP the VIP scene cannot be created, so it goes last.
            Assert.Equal(new List<int> { 1, 3, 2 }, ids);
        }
    }
}
