/*
 * Feeds FriendInfo lists into a draggable grid whose cells are FriendUI_Item rows, and answers the
 * rows' questions about friend type and grouping mode through the controller. Awake attaches this
 * list, the drag panel and the option list to the grid in the order the rows' OnCellCreate reads
 * them. InitFriendList always clears the grid and resets the scroll position. RefreshFriendList
 * resets the position only when the friend type changes or the caller asks for it; otherwise it
 * keeps the scroll while refilling the data.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.Friend;
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Logic.Friend;

public class FriendUI_ItemList : MonoBehaviour
{
    [SerializeField]
    private FriendUI_Ctrl m_Ctrl;

    [SerializeField]
    private UIDraggablePanel m_DragPanel;
    [SerializeField]
    private UIDraggableGrid m_FriendItemGrid;

    [SerializeField]
    private FriendUI_OptionList m_OptionList;

    private List<FriendInfo> m_InfoList;
    private FriendType m_curFriendType;

    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;

    private Vector3 mScale = Vector3.zero;

    public FriendType CurFriendType
    {
        get
        {
            return m_curFriendType;
        }
    }

    public UIFlag FromUI
    {
        get
        {
            UIFlag retFlag = UIFlag.none;
            // With no controller, the previous window is reported as none.
            if (m_Ctrl != null)
                retFlag = m_Ctrl.PreWndID;
            return retFlag;
        }
    }

    void Awake()
    {
        m_FriendItemGrid.InitOffset(m_Shifting);
        m_FriendItemGrid.AttachData(this);
        m_FriendItemGrid.AttachData(m_DragPanel);
        m_FriendItemGrid.AttachData(m_OptionList);

        // mScale records for each axis whether the drag panel's scale is nonzero: 1 if it is, 0 if
        // it is approximately zero.
        mScale.x = Mathf.Approximately(m_DragPanel.scale.x, 0f) ? 0f : 1f;
        mScale.y = Mathf.Approximately(m_DragPanel.scale.y, 0f) ? 0f : 1f;
    }

    public void InitFriendList(FriendType curType, List<FriendInfo> infoList)
    {
        m_curFriendType = curType;

        m_FriendItemGrid.ClearData();
        m_FriendItemGrid.RefreshGrid(); //只清除，不加动画效果
        m_DragPanel.ResetPosition();

        // infoList must not be null here, while RefreshFriendList's same-type branch accepts null.
        int maxCount = infoList.Count;

        for (int i = 0; i < maxCount; ++i)
        {
            m_FriendItemGrid.AddData(infoList[i]);
           
        }

        m_InfoList = infoList;
        m_FriendItemGrid.RefreshGrid();
    }



    public void RefreshFriendList(FriendType curType, List<FriendInfo> infoList, object needRefreshPos)
    {

        m_FriendItemGrid.ClearData();

        // needRefreshPos must be a boxed bool; any other value makes the cast throw.
        bool needRefresh = (bool)needRefreshPos;
        // A type change always resets the scroll and replaces m_InfoList; the same-type branch
        // leaves m_InfoList as it was.
        if (m_curFriendType != curType)
        {
            m_curFriendType = curType; 
            m_FriendItemGrid.RefreshGrid(); //只清除，不加动画效果
            m_DragPanel.ResetPosition();
            int maxCount = infoList.Count;

            for (int i = 0; i < maxCount; ++i)
            {
                m_FriendItemGrid.AddData(infoList[i]); 
            }
            m_InfoList = infoList;
        }
        else
        {
            if (needRefresh)
            {
                m_FriendItemGrid.RefreshGrid(); //刷新列表 
                m_DragPanel.ResetPosition();
            }
            int maxCount = (infoList == null ? 0 : infoList.Count);
            for (int i = 0; i < maxCount; ++i)
            {
                m_FriendItemGrid.AddData(infoList[i]);
            }
        }
       
        m_FriendItemGrid.RefreshGrid(); //刷新列表 

        return;
    }

    /// <summary>
    /// Merges infoList into m_InfoList in place: entries missing from infoList are removed and new
    /// ones are appended, so the kept entries keep their order, e.g. [A,B,C] merged with [D,B]
    /// gives [B,D]. With no stored list, or an empty one, infoList itself becomes the stored list.
    /// </summary>
    private List<FriendInfo> GetList(List<FriendInfo> infoList)
    {
        if (m_InfoList == null || m_InfoList.Count == 0)
        {
            m_InfoList = infoList;
        }
        else
        {
            List<FriendInfo> deleteList = new List<FriendInfo>();
            for (int i = 0; i < m_InfoList.Count; ++i)
            {
                FriendInfo info = m_InfoList[i];
                if (!infoList.Contains(info))
                {
                    deleteList.Add(info);
                    
                }
            }
            for (int i = 0; i < deleteList.Count; ++i)
            {
                m_InfoList.Remove(deleteList[i]);
            }
            for (int i = 0; i < infoList.Count; ++i)
            {
                FriendInfo info = infoList[i];
                if (!m_InfoList.Contains(info))
                {
                    m_InfoList.Add(info);
                }
            }
        }
        return m_InfoList;
    }   
	
	//更新选定个数
	public void RefreshGroupingCount()
	{
		if(m_Ctrl != null)
			m_Ctrl.RefreshGroupingCount();
	}
	
	//返回勾选状态
	public bool GetGroupingState()
	{
		if(m_Ctrl == null)
			return false;
	
		return m_Ctrl.IsGrouping;
	}

    public  void ClearCheckState()
    {
        m_FriendItemGrid.SendMessageToGameObjects(0);
    }
}
