/*
 * Shows a looping upward ticker of player results. OnInitData takes up to twice the visible row
 * count of entries from the pool and fills them from the head of the list. Update then scrolls
 * every entry each frame. Each time the scrolled distance reaches one grid cell, the top entry
 * moves below the last one and is refilled with the next record, wrapping to the start of the
 * list.
 */
using UnityEngine;
using PrideLor.Client.Network.LuckyToFlip;
using System.Collections.Generic;


public class LuckyToFlip_PlayerList
    : MonoBehaviour
{
    [SerializeField] private GameObject m_Prefab;
    [SerializeField] private UISimpleGrid m_SimpleGrid;
    /// <summary>
    /// Number of rows visible at once; scrolling runs only when the list holds more records than
    /// this.
    /// </summary>
    [SerializeField] private int m_ShowNum;
    [SerializeField] private Vector3 m_Offset = Vector3.zero;
    [SerializeField] private float m_Speed = 10.0f;
    
    DragpanelItemCache<LuckyToFlip_PlayerItem> m_ItemCache;
    List<LuckyToFlipPlayerInfo> m_RankList;

    /// <summary>
    /// Kept false while the pool is rebuilt, so Update does not move entries during a refill.
    /// </summary>
    bool m_CanMove;
    int m_OccupyCount;
    float m_MoveDistance;
    /// <summary>
    /// Incremented before each use and wrapped modulo the list length, so the ticker cycles through
    /// the records without end.
    /// </summary>
    int m_NextInsIdx;

    public void OnInitData(List<LuckyToFlipPlayerInfo> rankList)
    {
        m_CanMove = false;
        if(null == m_ItemCache)
        {
            m_ItemCache = new DragpanelItemCache<LuckyToFlip_PlayerItem>(m_Prefab, m_SimpleGrid, m_Offset);
        }
        else
        {
            m_ItemCache.ResetCache();
        }

        if(null != rankList)
        {
            LuckyToFlip_PlayerItem playerItem = null;
            LuckyToFlipPlayerInfo info = null;

            // 只创建显示的数量
            m_OccupyCount = Mathf.Min(2 * m_ShowNum, rankList.Count);
            // Example: 3 visible rows and 10 records create 6 entries; with 4 records only 4 are
            // created.
            m_NextInsIdx = m_OccupyCount;
            for(int i = 0; i < m_OccupyCount; ++i)
            {
                playerItem = m_ItemCache.OccupyItem();
                info = rankList[i];

                if(null != playerItem
                    && null != info)
                {
                    playerItem.OnCreate(info.m_strPlayerName, info.m_TypeId, info.m_Num);
                }
            }
        }

        m_RankList = rankList;
        m_CanMove = true;
    }

	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
        // A null list, or one no longer than the visible count, leaves the entries still.
        if(m_CanMove && null != m_RankList && m_RankList.Count > m_ShowNum)
        {
            LuckyToFlip_PlayerItem item = null;
            float delta = Time.deltaTime * m_Speed;
            m_MoveDistance += delta;

            for(int i = 0; i < m_OccupyCount; ++i)
            {
                item = m_ItemCache.ItemList[i];
                item.transform.localPosition += (Vector3.up * delta);
            }

            // Example: at speed 10 with a cell height of 30, a shift happens about every 3
            // seconds. The distance is reset to zero afterwards, so any overshoot past one cell is
            // not carried over.
            bool needShift = m_MoveDistance >= m_SimpleGrid.CellHeight;
            if(needShift && m_ItemCache.ItemList.Count > 0)
            {
                item = m_ItemCache.ItemList[0];

                // 第1项移动到列表尾部
                m_ItemCache.ItemList.RemoveAt(0);
                // With entries spaced one cell apart, a drop of cell height times entry count puts
                // this entry right below the current last one.
                item.transform.localPosition -= (m_SimpleGrid.CellHeight * m_OccupyCount) * Vector3.up;
                m_ItemCache.ItemList.Add(item);

                // 设置显示信息
                m_NextInsIdx++;
                m_NextInsIdx %= m_RankList.Count;

                LuckyToFlipPlayerInfo info = m_RankList[m_NextInsIdx];
                item.OnCreate(info.m_strPlayerName, info.m_TypeId, info.m_Num);
                m_MoveDistance = 0.0f;
            }
        }
	}
}
