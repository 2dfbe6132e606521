/*
 * Shows one emoticon group tab in an overlapped grid. InitItem stores the group info, and
 * RefreshItem sets the thumbnail sprite, scales it, and turns the check mark on or off by asking
 * the motion controller whether this group's key is the chosen one. A click passes the group key
 * to that controller, which is handed in through SetOverlappedItemCtrl.
 */
using PrideLor.Client.Data.Chat;
using UnityEngine;

public class ChatUI_GroupItem : OverlappedItemBase
{
    [SerializeField]
    UISprite m_SprIcon;

    [SerializeField]
    GameObject m_GoCheck;

    [SerializeField]
    UIOverlappedContents m_OverlappedContent;

    CChatEmoticonGroupInfo m_Info;
    ChatUI_MotionCtrl m_Ctrl;

    #region implement interface OverlappedItemBase
    public override void InitItem(object data)
    {
        m_Info = data as CChatEmoticonGroupInfo;
        RefreshItem();
    }
    public override void RefreshItem()
    {
        // With no info bound, id stays -1, so the check mark shows IsCheckedGroup(-1).
        short id = -1;
        if (m_Info != null)
        {
            id = m_Info.Key;
            if (m_SprIcon != null)
            {
                m_SprIcon.spriteName = m_Info.Thumb;
                // The scale comes from the atlas and sprite name just assigned.
                m_SprIcon.gameObject.transform.localScale = GlobalFunc.SpriteScale(m_SprIcon.atlas, m_SprIcon.spriteName);
            }
        }
        
        if (m_GoCheck != null && m_Ctrl!=null)
        {
            m_GoCheck.SetActive(m_Ctrl.IsCheckedGroup(id));
        }
    }
    public override void DestroyItem()
    {

    }
    public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid)
    {
        m_Ctrl = ctrl as ChatUI_MotionCtrl;
    }

    public override void SetOverlappedContent(UIOverlappedGrid grid)
    {
        base.SetOverlappedContent(grid);
        if (m_OverlappedContent != null)
        {
            // Gives the contents component the same grid this item belongs to.
            m_OverlappedContent.Grid = grid;
        }
    }
    #endregion

    void OnClick()
    {
        if (m_Ctrl != null && m_Info != null)
        {
            m_Ctrl.OnChooseGroup(m_Info.Key);
        }
    }
    
}
