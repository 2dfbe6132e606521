/*
 * Hosts the list of single-player poses. InitActionList stores the handler. RefreshActionList
 * fills the item grid with the main player's pose list and passes this component as the grid's
 * context. ShowPanel toggles the overlapped grid, and SetArrowPos moves the pointer arrow.
 */
using PrideLor.Client.Data.Pose;
using PrideLor.Client.Logic.Pose;
using UnityEngine;

public class SingleActionList : MonoBehaviour
{
    [SerializeField]
    private OverlappedGrid m_ItemGrid;
    /*动作列表*/
    [SerializeField]
    private UIOverlappedGrid m_OverlappedGrid;

    [SerializeField]    
    private Transform m_TransArrow;

    /*是否已经初始化*/
    private bool m_HasInit = false;
    /*动作触发管理器*/
    private ISingleActionHandler m_SingleActionHandler;
    public ISingleActionHandler SingleActionHandler
    {
        get 
        {
            return m_SingleActionHandler;
        }
    }
    public UIOverlappedGrid Grid
    {
        get 
        {
            return m_OverlappedGrid;
        }
    }

    public void ShowPanel(bool isShow)
    {
        if (m_OverlappedGrid != null)
        {
            m_OverlappedGrid.gameObject.SetActive(isShow);            
        }
    }
    /*设置箭头的位置*/
    public void SetArrowPos(Vector3 arrPos)
    {
        if(m_TransArrow != null)
        {
            m_TransArrow.localPosition = arrPos;            
        }
    }

    /// <summary>
    /// 建立单个动作管理器和动作列表的联系
    /// </summary>
    /// <param name="handler"></param>
    public void InitActionList(ISingleActionHandler handler)
    {
        // SingleActionHandler returns null until this is called.
        m_SingleActionHandler = handler;
    }

    public void RefreshActionList()
    {
        var poseList = PoseData.GetMainPlayerPoseList();

        // When the pose list is null the grid keeps its previous contents.
        if (poseList != null)
        {
            /*刷新单人动作列表*/
            m_ItemGrid.RefreshGrid(poseList, this, null);
        }        
    }
}
