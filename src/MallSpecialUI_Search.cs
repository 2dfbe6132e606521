/*
 * Provides one search popup shared by the group-buying, limited-edition and auction panels.
 * InitSearch clears the input and records which panel it serves. Confirm sends non-empty text to
 * that panel's RequestSearchItem. Close clears the input, resets the mode to None and hides the
 * popup.
 */
using PrideLor.Client.Logic.Mall;
using UnityEngine;

public class MallSpecialUI_Search : MonoBehaviour
{
    [SerializeField]
    private MallSpecialUI_GroupBuying m_GroupBuying;

	[SerializeField]
    private MallSpecialUI_LimitedEdition m_LimitedEdition;
	
	[SerializeField]
    private MallSpecialUI_Auction m_Auction;
	
    [SerializeField] private UIInput m_InputName;

    private MallSpecialSearchType m_SearchType;

    public void InitSearch(MallSpecialSearchType type)
    {
        m_InputName.text = string.Empty;
        m_SearchType = type;
    }

    private void OnClickCloseBtn()
    {
        m_InputName.text = string.Empty;
        m_SearchType = MallSpecialSearchType.None;

        gameObject.SetActive(false);
    }

    private void OnClickConfirmBtn()
    {
        // Empty text, or a mode of None, sends nothing. The popup stays open after a search is
        // sent.
        if (!string.IsNullOrEmpty(m_InputName.text))
        {
            if (m_SearchType == MallSpecialSearchType.GroupBuying)
                m_GroupBuying.RequestSearchItem(m_InputName.text);
            else if (m_SearchType == MallSpecialSearchType.LimitedEdition)
                m_LimitedEdition.RequestSearchItem(m_InputName.text);
            else if (m_SearchType == MallSpecialSearchType.Auction)
                m_Auction.RequestSearchItem(m_InputName.text);
        }
    }
}
