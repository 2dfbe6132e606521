/*
 * Coordinates the emoticon panel, where a group tab grid and a paged emoticon grid both read from
 * ChatDataMgr. When the emoticon grid changes page, OnUpdatePage maps the page to a group id and
 * refreshes the tabs so the matching tab shows as checked. Choosing a tab jumps the emoticon grid
 * to the page GetPageByGroupId returns. Choosing an emoticon forwards its key to chatUI_Ctrl.
 */
using UnityEngine;

/// <summary>
/// 聊天动画表情Ctrl
/// </summary>
public class ChatUI_MotionCtrl : MonoBehaviour , IUpdatePageHandler
{
    [SerializeField]
    ChatUI_Ctrl chatUI_Ctrl;

    [SerializeField]
    OverlappedGrid m_GroupGrid;

    [SerializeField]
    OverlappedGrid m_MotionGrid;

    /// <summary>
    /// Compared by IsCheckedGroup; stays 0 until the first page update.
    /// </summary>
    short m_ChoosedGroup = 0;


    #region implement interface IUpdatePageHandler

    public void OnUpdatePage(int curPage, int totalPage)
    {
        if (null != m_GroupGrid)
        {
            // Set only when the group grid exists, so without it the chosen group never changes.
            m_ChoosedGroup = PrideLor.Client.Data.StaticData.ChatDataMgr.GetGroupIdByPage(curPage);
            m_GroupGrid.RefreshState();
        }
    }

    #endregion

    public bool IsCheckedGroup(short id)
    {
        return m_ChoosedGroup == id;
    }
    public void OnChooseMotion(short id)
    {
        if (chatUI_Ctrl != null)
        {
            chatUI_Ctrl.SetEmotionCode(id);
        }
        else
        {
            Debug.LogError("ChatUI_MotionCtrl.OnChooseMotion chatUI_Ctrl can not be null");
        }
    }

    public void OnChooseGroup(short id)
    {
        if (m_MotionGrid != null)
        {
            m_MotionGrid.ShowPage(PrideLor.Client.Data.StaticData.ChatDataMgr.GetPageByGroupId(id));
            if (m_GroupGrid != null)//仅仅刷新组的显示状态，否则会有数据错误。
            {
                m_GroupGrid.RefreshState();
            }
        }
        else
        {
            Debug.LogError("ChatUI_MotionCtrl.OnChooseGroup m_MotionGrid can not be null");
        }
    }

    public void ShowEmoticon(bool isShow)
    {
        gameObject.SetActive(isShow);
        if (isShow)
        {
            if (m_MotionGrid != null)
            {
                // Both grids are refilled from ChatDataMgr every time the panel is shown.
                m_MotionGrid.RefreshGrid(PrideLor.Client.Data.StaticData.ChatDataMgr.AllEmoticonList, this, this);
            }
            if (m_GroupGrid != null)
            {
                m_GroupGrid.RefreshGrid(PrideLor.Client.Data.StaticData.ChatDataMgr.AllGroupList, this);
            }
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void OnBlockClickEvent()
    {
        Hide();
    }
}
