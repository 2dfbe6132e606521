using UnityEngine;

/// <summary>
/// The special mall's auction page, which the search box asks for the goods matching its keywords.
/// </summary>
public class MallSpecialUI_Auction : MonoBehaviour
{
    [SerializeField] private MallSpecialUI_Control m_Control;

    public void RequestSearchItem(string keywords)
    {
        m_Control.RequestAuctionPage(true, keywords, 0);
    }
}
