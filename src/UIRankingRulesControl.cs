using PrideLor.Client.Data.Tips;
using UnityEngine;

/// <summary>
/// The ranking window's rules pane: the page label of the reward rows, shown while they are dragged.
/// </summary>
public class UIRankingRulesControl : MonoBehaviour
{
    [SerializeField]
    private RankingRulesGrid m_RulesGrid = null;

    [SerializeField]
    private UILabel m_PageLabel = null;

    [SerializeField]
    private PlayMakerFSM m_PageFSM = null;

    /// <summary>
    /// page is zero-based and shown plus one, of the grid's total pages.
    /// </summary>
    public void RefreshRewardPage(ushort page)
    {
        if (m_PageLabel != null)
        {
            m_PageLabel.text = SystemTips.GetTipsContent("Lobby_Page", string.Empty, (1 + page).ToString(), m_RulesGrid.GetTotalPage().ToString());
        }
    }

    public void OnDragItem()
    {
        if (m_PageFSM != null)
        {
            m_PageFSM.SendEvent("ShowPage");
        }
    }
}
