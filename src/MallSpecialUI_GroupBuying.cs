/*
 * Passes group buying page requests and purchases from the page cells on to MallSpecialUI_Control.
 * It remembers the last cell that asked and whether a keyword search is on, so later page requests
 * keep the search.
 */
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Network.Mall;
using UnityEngine;

/// <summary>
/// The group buying page. A page cell asks through it for its goods; a buy goes out after the
/// balance check, as on the limited-edition page.
/// </summary>
public class MallSpecialUI_GroupBuying : MonoBehaviour
{
    [SerializeField] private MallSpecialUI_Control m_Control;

    private MallSpecialUI_GroupBuyingUnit m_RequestUnit;
    private bool m_IsSearching;
    private string m_SearchKeywords = string.Empty;

    public void RequestSearch(MallSpecialUI_GroupBuyingUnit gbUnit)
    {
        m_RequestUnit = gbUnit;
        m_Control.RequestGroupBuyingPage(m_IsSearching, m_SearchKeywords, gbUnit.GroupBuyingPage, gbUnit.GroupBuyingItemCount);
    }

    public void DestorySearch(MallSpecialUI_GroupBuyingUnit gbUnit)
    {
        m_RequestUnit = null;
    }

    public void RequestSearchItem(string keywords)
    {
        // A keyword search asks for as many items as the remembered cell shows per page, or 1 item
        // when no cell is remembered.
        int count = (m_RequestUnit != null) ? m_RequestUnit.GroupBuyingItemCount : 1;
        m_IsSearching = true;
        m_SearchKeywords = keywords;
        m_Control.RequestGroupBuyingPage(true, keywords, 0, count);
    }

    public void RequestBuyItem(GroupBuyingItem itemInfo, uint count)
    {
        MallSpecialBuyInfo info = new MallSpecialBuyInfo();
        info.m_ItemID = itemInfo.m_Item.m_nItemID;
        info.m_Count = count;
        // The price covers the whole count: a sale price of 30 for 3 items gives 90.
        info.m_Price = itemInfo.m_SalePrice * count;
        info.m_Paytype = itemInfo.m_SalePayType;
        PayUtility.OnPayOff(info, m_Control.QueryWhetherNeedCharge, DoBuy);
    }

    private void DoBuy(object ob)
    {
        // The argument must be the info built in RequestBuyItem, or the cast throws.
        MallSpecialBuyInfo info = (MallSpecialBuyInfo)ob;
        m_Control.RequestGroupBuyingBuyItem(info.m_ItemID, info.m_Count);
    }
}
