using UnityEngine;

/// <summary>
/// Missing from the first commit and written from its caller (MallSpecialUI_Search): the auction
/// page, which the search box asks for the goods matching its keywords.
/// </summary>
public class MallSpecialUI_Auction : MonoBehaviour
{
    [SerializeField] private MallSpecialUI_Control m_Control;

    public void RequestSearchItem(string keywords)
    {
        m_Control.RequestAuctionPage(true, keywords, 0);
    }
}
