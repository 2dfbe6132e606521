using UnityEngine;
using PrideLor.Client.Common;

/// <summary>
/// One filter button of the item search panel: its filter and the name its label shows; a click
/// chooses it on the panel that showed it.
/// </summary>
public class SearchFilterItem : MonoBehaviour
{
    [SerializeField]
    private EItemSearchFilter m_FilterType = EItemSearchFilter.ALL;
    [SerializeField]
    private UILabel m_LabelContent = null;

    private SearchUI m_SearchUI;

    public EItemSearchFilter FilterType
    {
        get { return m_FilterType; }
    }

    public string FilterContent
    {
        get { return m_LabelContent != null ? m_LabelContent.text : string.Empty; }
    }

    public void Init(SearchUI searchUI)
    {
        m_SearchUI = searchUI;
    }

    void OnClick()
    {
        if (m_SearchUI != null)
        {
            m_SearchUI.OnChooseFilterItem(this);
        }
    }
}
