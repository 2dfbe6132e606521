using UnityEngine;

/// <summary>
/// One welfare of the welfare window: its icon, a red point while something of it waits to be
/// taken, and its button.
/// </summary>
public class WelfareUI_Item : DragpanelItem
{
    [SerializeField]
    private UISprite m_Icon;
    [SerializeField]
    private GameObject m_RedPoint;

    private IWelfare m_Welfare;

    public void InitWelfareItem(IWelfare welfare)
    {
        m_Welfare = welfare;
        m_Icon.spriteName = welfare.GetSpritName();
        m_RedPoint.SetActive(welfare.GetState());
    }

    private void OnClick()
    {
        if (m_Welfare != null)
        {
            m_Welfare.OnClickBtn();
        }
    }
}
