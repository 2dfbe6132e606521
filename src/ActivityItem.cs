using UnityEngine;
using PrideLor.Client.Network.Activity;

/// <summary>
/// 活动中心列表中的一项：它的活动的图片、热门标记与未读标记；点击由窗口的 OnClickActItem 响应
/// </summary>
public class ActivityItem : DragpanelItem
{
    [SerializeField]
    private GameObject m_NotReadIcon;
    [SerializeField]
    private UISprite m_Picture;
    [SerializeField]
    private UISprite m_HotIcon;
    [SerializeField]
    private UIButtonMessage m_Button;

    public AllActivityInfo m_ActInfo;

    public void RefreshNotReadIcon()
    {
        if (m_NotReadIcon != null)
        {
            m_NotReadIcon.SetActive(m_ActInfo != null && !m_ActInfo.m_hasRead);
        }
    }

    /// <summary>
    /// Shows the activity's picture and hot mark, and points the row's button at the window.
    /// </summary>
    public void SetActItem(AllActivityInfo info, ActivityCenterUI_Control control)
    {
        m_ActInfo = info;
        m_Picture.spriteName = info.m_PictureName;
        m_HotIcon.spriteName = info.m_HotPicName;
        m_HotIcon.gameObject.SetActive(info.m_IsHot);
        RefreshNotReadIcon();
        if (m_Button != null && control != null)
        {
            m_Button.target = control.gameObject;
        }
    }

    /// <summary>
    /// Selects the row as a click does: the button's message shows the activity.
    /// </summary>
    public void Select()
    {
        if (m_Button != null && m_Button.target != null)
        {
            m_Button.target.SendMessage(m_Button.functionName, m_Button.gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }
}
