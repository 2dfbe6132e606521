/*
 * Scrolls a clipped UI panel continuously through a looping list of data items. UIAutoMoveItem
 * forwards each data object it is given to its InitCB callback. The panel fills enough pooled
 * items for two screens plus m_CacheLine extra rows. While Play is set, Update moves the panel by
 * m_MoveSpeed each frame. After a full screen of scrolling it refills the items starting one
 * screen further on, wrapping around the data, and shifts the panel back by one screen.
 */
using UnityEngine;

public class UIAutoMoveItem : DragpanelItem
{
    public PrideLor.Client.Common.Callback<object> InitCB
    {
        get;
        set;
    }

    /// <summary>
    /// Does nothing when InitCB is unset.
    /// </summary>
    public virtual void ReInit(object data)
    {
        if (InitCB != null)
        {            
            InitCB(data);
        }
    }
}

public class UIAutoMovePanel : MonoBehaviour
{
    [SerializeField]
    private Vector3 m_Offset = Vector3.zero;
    /// <summary>
    /// Cache行数
    /// </summary>
    [SerializeField]
    private int m_CacheLine = 1;
    [SerializeField]
    private GameObject m_Prefab;

    [SerializeField]
    private UISimpleGrid m_Grid;

    [SerializeField]
    private UIPanel m_Panel;

    /// <summary>
    /// 移动开始控制
    /// </summary>
    public bool Play = false;

    [SerializeField]
    private Vector2 m_MoveSpeed = Vector2.zero;
    Vector4 m_Clipping = Vector4.zero;

    DragpanelItemCache<UIAutoMoveItem> m_Cache;
    /// <summary>
    /// 头节点索引位置
    /// </summary>
    private int m_HeadIndex = 0;
    private object[] m_Data;

    private float m_CellHeight
    {
        get 
        {
            return m_Grid == null? 0f:m_Grid.CellHeight;
        }
    }

    /// <summary>
    /// 屏幕内可呈现行数
    /// </summary>
    private int PanelLine
    {
        get 
        {
            if(m_CellHeight > 0)
            {
                // Example: a clip height of 300 and a cell height of 64 gives 4 + 1 = 5 rows, the
                // extra one covering a partly visible row.
                return (int)(m_Clipping.w / m_CellHeight) + 1;
            }

            return 0;
        }
    }

    private void Awake()
    {
        if(m_Panel != null)
        {
            m_Clipping = m_Panel.clipRange;
        }

        ResetPanel();
    }

    /// <summary>
    /// 将Panel重置原始大小
    /// </summary>
    [ContextMenu("ResetPanel")]
    public void ResetPanel()
    {
        if(m_Panel != null)
        {
            m_Panel.clipRange = m_Clipping;
            // Sets the position to the negated clip center, which matches MoveRelative always
            // changing position and clip center by opposite amounts.
            m_Panel.transform.localPosition = new Vector3(-m_Clipping.x, -m_Clipping.y);
        }
    }

    public void InitData(object[] datas)
    {
        m_Data = datas;
        
        RefreshIndex(0);
    }

    private void RefreshIndex(int index)
    {
        if (m_Grid == null)
            return;
        if(m_Cache == null)
        {
            m_Cache = new DragpanelItemCache<UIAutoMoveItem>(m_Prefab, m_Grid, m_Offset);
        }
        else
        {
            m_Cache.ResetCache();
        }

        if (m_Data == null || m_Data.Length <= 0)
            return;

        // The head index wraps, e.g. 7 items and index 10 give head 3.
        m_HeadIndex = index % m_Data.Length;
           
        UIAutoMoveItem item = null;
        // With 5 visible rows and m_CacheLine 1, 11 items are occupied and fed data at (index + i)
        // mod length, so a short list repeats.
        for (int i = 0, iMax = 2 * PanelLine + m_CacheLine; i < iMax; i++)
        {
            item = m_Cache.OccupyItem();
            if (item == null)
            {
                Debug.LogError("UIAutoMoveGrid.InitData item can not be null");
                continue;
            }

            item.ReInit(m_Data[(i + index) % m_Data.Length]);
        }        
    }

    private void Update()
    {
        if(Play)
        { 
            // A positive y speed moves the panel up and lowers the clip center y.
            MoveRelative(Time.deltaTime * m_MoveSpeed);

            float offset = m_Panel.clipRange.y;
            /*如果上升距离大于一屏的行数*/
            if(offset < 0 && offset + m_CellHeight * PanelLine - m_Clipping.y < 0)
            {
                // Refill one screen later and move the panel down by the same height. E.g. 5 rows
                // of 64 raise the clip y by 320, so the view looks unchanged while the data
                // advances.
                RefreshIndex(PanelLine + m_HeadIndex);
                MoveRelative(m_CellHeight * PanelLine * Vector3.down);
                m_Panel.Refresh();
            }
        }        
    }

    private void MoveRelative(Vector3 relative)
    {
        // Moving the panel and the clip center by opposite amounts keeps the clipped region fixed
        // on screen while the content scrolls.
        m_Panel.cachedTransform.localPosition += relative;
        Vector4 clipping = m_Panel.clipRange;
        clipping.x -= relative.x;
        clipping.y -= relative.y;
        m_Panel.clipRange = clipping;
    }
}
