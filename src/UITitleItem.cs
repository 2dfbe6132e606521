/*
 * Renders one row of the title list in a draggable grid. The grid calls OnCellCreate with the
 * attached controller and drag panel, then OnCellAdd, then OnCellShow with a CTitleInfo. A row
 * shows a highlight when its title is equipped, and a lock and blue name when the title is not
 * obtained. Its preview button sends a change request through the controller. While enabled, the
 * row follows "TITLE_SELECTED" broadcasts to move the highlight.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Title;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Title;


public class UITitleItem : DragpanelItem
{
    #region 变量和属性
    //----一下是可变的变量----//
    [SerializeField]
    private UILabel m_LName;                          //name名字
    [SerializeField]
    private GameObject m_PreviewBtn;                 //预览按钮
    [SerializeField]
    private UISprite m_Selected;                      //选中图片
    [SerializeField]
    private UISprite m_SpriteLock;                    //没有获得，显示锁
    [SerializeField]
    private UIDragPanelContents m_DragContent;        //存储drag组建
    #endregion
    private UITitleCtrl m_TitleCtrl = null;             //绑定的控制UI
    private CTitleInfo m_TitleInfo = null;              //称号信息
    #region Unity回调函数
    private void Awake()
    {
        // Highlight starts hidden; OnCellShow and OnSelected set it later.
        m_Selected.alpha = 0;
        if(null!=m_PreviewBtn)
        {
            UIEventListener.Get(m_PreviewBtn).onClick = this.OnPreview;
        }
    }
    private void OnEnable()
    {
        // The subscription is paired with the removal in OnDisable, so hidden rows get no
        // broadcasts.
        Messenger<uint>.AddListener("TITLE_SELECTED", this.OnSelected);
    }
    #endregion 

    #region 内部函数
    private void SetNotGetInfo(bool isGet)
    {
        if (!isGet)
        {
            m_LName.color = new Color(70f / 255f, 152f / 255f, 219f / 255f);
        }else
        {
            m_LName.color = Color.white;
        }
        // The lock is shown exactly when the title is not obtained.
        m_SpriteLock.gameObject.SetActive(!isGet);

    }
    #endregion

    #region 响应事件
    private void OnPreview(GameObject btn)
    {
        // Acts as a toggle: previewing the equipped title requests its removal.
        m_TitleCtrl.RequestChangeTitle(m_TitleInfo);
    }

    private void OnDisable()
    {
        Messenger<uint>.RemoveListener("TITLE_SELECTED", this.OnSelected);
        // Clears the row's title on disable, so a reused row holds no stale title until OnCellShow
        // runs.
        m_TitleInfo = null;
    }
    private void OnSelected(uint titleID)
    {
        // Only the row whose ID matches gets the highlight, so at most one row is lit per
        // broadcast.
        if (m_TitleInfo.m_nId == titleID)
        {
            m_Selected.alpha = 1f;
        }
        else
        {
            m_Selected.alpha = 0f;
        }
    }
    #endregion

    #region 重载表格
    private void OnCellCreate(List<object> attachData)
    {
        // Indices follow the order of AttachData calls in UITitle_TitleList.Awake: index 0 is the
        // controller and index 1 is the drag panel.
        m_TitleCtrl = (UITitleCtrl)attachData[0];
        UIDraggablePanel dragPanel = (UIDraggablePanel)attachData[1];
        if (null == m_DragContent)
        {
            // Falls back to the component on this object when none is assigned, so the panel link
            // below can be set.
            m_DragContent = GetComponent<UIDragPanelContents>();
        }
        m_DragContent.draggablePanel = dragPanel;
    }
    private void OnCellAdd()
    {
        GlobalFunc.SetFont(gameObject);
    }

    private void OnCellShow(object data)
    {
        m_TitleInfo = (CTitleInfo)data;
        if (null != m_TitleInfo)
        {
            if (TitleData.CurrentTitle == m_TitleInfo.m_nId)
            {
                m_Selected.alpha = 1f;
            }
            else
            {
                m_Selected.alpha = 0f;
            }
            m_LName.text = m_TitleInfo.m_strName;
            // A FindTitleResult of 0 marks the title as obtained.
            SetNotGetInfo(TitleData.FindTitleResult(m_TitleInfo.m_nId) == 0);
        }
    }
    #endregion
}
