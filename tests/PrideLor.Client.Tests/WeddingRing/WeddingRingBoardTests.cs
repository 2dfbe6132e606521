using PrideLor.Client.Data;
using PrideLor.Client.Data.Couple;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.WeddingRing
{
    public class WeddingRingBoardTests : WindowTestBase
    {
        // The personal board's ring list shows the shipped ring table's common ring, 60001, with
        // the intimacy it needs.
        [Fact]
        public void TheBoardsRingListShowsTheTablesRing()
        {
            Steps.Ticking(ClientResourcesMgr.LoadRequiredResource());
            StaticData.ItemDataMgr.AddItemInfo(new CItemInfo { m_nType = 60001, m_strName = "Ring", m_strIcon = "ring" });
            GameObject rings = Placeholder.SceneObject("rings", typeof(PersonalBoard_WeddingRingControl));
            try
            {
                rings.GetComponent<PersonalBoard_WeddingRingControl>().OnShowRingList();
                Engine.Tick(0.03f);
                PersonalBoard_WeddingRingItem ring = rings.GetComponentInChildren<PersonalBoard_WeddingRingItem>();
                Assert.Equal("Ring", ring.transform.Find("m_LabelRingName").GetComponent<UILabel>().text);
                Assert.Equal("100", ring.transform.Find("m_LabelIntimacy").GetComponent<UILabel>().text);
            }
            finally
            {
                Object.DestroyImmediate(rings);
            }
        }

        // The ring that a cell shows, set on it again, keeps its icon.
        [Fact]
        public void TheSameRingSetAgainKeepsItsIcon()
        {
            StaticData.ItemDataMgr.AddItemInfo(new CItemInfo { m_nType = 60001, m_strName = "Ring", m_strIcon = "ring" });
            GameObject cell = Placeholder.SceneObject("ring", typeof(PersonalBoard_WeddingRingItem));
            try
            {
                PersonalBoard_WeddingRingItem ring = cell.GetComponent<PersonalBoard_WeddingRingItem>();
                WeddingRingInfo info = new WeddingRingInfo { m_nItemID = 60001, m_nIntimacy = 100 };
                ring.SetRingItemInfo(info);
                // The icon's art is not in the tree: it shows as its load would show it.
                GameObject icon = cell.transform.Find("m_SpriteRingIcon").gameObject;
                icon.SetActive(true);
                ring.SetRingItemInfo(info);
                Assert.True(icon.activeSelf);
            }
            finally
            {
                Object.DestroyImmediate(cell);
            }
        }
    }
}
