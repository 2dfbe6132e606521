using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Buff;
using PrideLor.Client.Logic.PlayerBuff;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.PlayerBuff
{
    public class PlayerBuffTests
    {
        // The shipped buff table has a tab for each of the board's buff slots, read again as
        // once; the server's two experience buffs both come under the Experience tab, whose buff
        // has its detail text and an item's buff its item's icon.
        [Fact]
        public void BothExperienceBuffsComeUnderTheShippedExperienceTab()
        {
            string unused = CommonValueListener.RegistListener;
            Steps.Ticking(ClientResourcesMgr.LoadRequiredResource());
            ClientResourcesMgr.InitGameLoader();
            Steps.Ticking(ClientResourcesMgr.LoadRequiredResource());
            List<CBuffTab> tabs = StaticData.BuffDataMgr.GetBuffTabList();
            Assert.Equal((int)BuffPos.BuffPos_End, tabs.Count);
            CBuffTab experience = tabs[(int)BuffPos.BuffPos_Exp];
            Assert.Equal("Experience", experience.TabName);

            PlayerBuffData.SerializeBuffData(new List<BuffInfo>
            {
                new BuffInfo { m_nBuffType = 3, m_nBuffSrcType = 2, m_nPercent = 10, m_nLeftTime = -1 },
                new BuffInfo { m_nBuffType = 3, m_nBuffSrcType = 1, m_strItemType = 30001, m_nGeneID = 1, m_nPercent = 50, m_bCanRemove = true },
            });
            try
            {
                Assert.Equal(2, PlayerBuffData.GetByTabType(experience.BuffTabID).Count);
                Assert.NotEmpty(StaticData.BuffDataMgr.GetBuffInfoByID(3).Infomation);
                Assert.Equal(EBuffIconType.ItemIcon, StaticData.BuffDataMgr.GetBuffSrcInfo(1).IconInfo.BuffIconType);
            }
            finally
            {
                PlayerBuffData.SerializeBuffData(new List<BuffInfo>());
            }
        }
    }
}
