/*
 * Builds the sign-in day grid from a list of SigninParam using a cache of pooled SigninUI_DayItem
 * cells. Each cell's goods display is set up by reward type. The list remembers the last day that
 * is signed or needs signing, then scrolls the draggable panel to bring that row into view.
 * UpdateItemById retags one cell after a sign-in, and DestroyAllItem returns every cell to the
 * cache.
 */
using UnityEngine;
using PrideLor.Client.Network.SignIn;
using PrideLor.Client.Common;
using System.Collections.Generic;
using PrideLor.Client.Logic.Signin;


public class SigninUI_ItemList : MonoBehaviour {

    [SerializeField]
    private SigninUI_Control m_UIControl;
    [SerializeField]
    private UISimpleGrid m_ItemsGrid;
    [SerializeField]
    private GameObject m_Preb;
	
	[SerializeField]
	private ParticleShowAreaControl mParticleControl;

    [SerializeField]
    private Camera camera;

    [SerializeField]
    private UIPanel panel;
	
	[SerializeField]
	private UIDraggablePanel m_dragPanel;
    
    private DragpanelItemCache<SigninUI_DayItem> m_DayItemsCache;
    private SigninUI_DayItem curItem;
    private int curIndex;
    /// <summary>
    /// The cache is created on first use from the prefab, the grid and m_Offset.
    /// </summary>
    private DragpanelItemCache<SigninUI_DayItem> DayItemsCache
    {
        get
        {
            if (m_DayItemsCache == null)
            {
                m_DayItemsCache = new DragpanelItemCache<SigninUI_DayItem>(m_Preb, m_ItemsGrid, m_Offset);
            }
            return m_DayItemsCache;
        }
    }
    
	/// <summary>
	/// Toggles the current cell's sign-in effect. When it is turned on, the particle show area is
	/// checked again against the camera and panel.
	/// </summary>
	public void ShowChooseEffect(bool b)
    {
        if(curItem != null)
        {
           curItem.IsShowSigninEffect = b;
           if(b)
           {
             mParticleControl.CheckParticleShowArea(camera,panel);
           }
        }
    }
    
    /// <summary>
    /// Entries whose param or m_Item is null get no cell and are only logged. curItem ends as the
    /// last cell that is signed or needs signing: for the states Full, Full, NeedSign, NotYet,
    /// curIndex ends at 2.
    /// </summary>
    public void InitItemList(List<SigninParam> dailyAward)
    {
        DestroyAllItem();
        curItem = null;
        //item list init
        SigninParam param = null;
        SigninRewardType type = SigninRewardType.None;
        curIndex = 0;
        for (int i = 0; i < dailyAward.Count; i++)
        {
            param = dailyAward[i];
            if (param != null && param.m_Item != null)
            {
                type = param.m_RewardType;
                // Cells are taken from the pooled cache in order, so a cell's position in the
                // cache's ItemList follows the order of creation.
                SigninUI_DayItem item = DayItemsCache.OccupyItem();
                if (item != null)
                {
                    GlobUI_GoodsItem giCtrl = item.gameObject.GetComponent<GlobUI_GoodsItem>();
                    if (giCtrl != null)
                    {
                        if (type == SigninRewardType.Cloth)
                        {
                            giCtrl.InitGlobItem(param.m_Item.m_nItemID, param.m_Item.m_nCount, param.m_Item.m_nMatune);
                        }
                        else if (type == SigninRewardType.Prop)
                        {
                            giCtrl.InitGlobItem(param.m_Item.m_nItemID, param.m_Item.m_nCount, param.m_Item.m_nMatune);
                        }
                        else if (type == SigninRewardType.Money)
                        {
                            //gold icon and the number
                            giCtrl.InitMoney((int)param.m_nMoney);
                        }
                        else if (type == SigninRewardType.BindCoin)
                        {
                            giCtrl.InitMbindcoin((int)param.m_nBindCoin);
                        }
                        else if (type == SigninRewardType.None)
                        {
                            Debug.LogError("ID;" + i + ",reward is empty, please check server.");
                        }
                        else if (type == SigninRewardType.Error)
                        {
                            Debug.LogError("ID;" + i + ",reward type more than one kind, please check server.");
                        }
                        else
                        {
                            Debug.LogError("ID;" + i + ",reward type is error, please check server.");
                        }

                        item.InitItem(i, param , m_UIControl);
                        // Cells in the NotYet state never become curItem. If every day is NotYet,
                        // curItem stays null and no scroll happens.
                        if (param.m_SigninState == SigninState.PartSign || param.m_SigninState == SigninState.FullSign ||
                            param.m_SigninState == SigninState.NeedSign)
                        {
                            curIndex = i;
                            curItem = item;
                        }
                    }
                    else
                    {
                        Debug.LogError("SigninUI_ItemList.InitItemList.item can not be null");
                    }
                }
                else
                {
                    Debug.LogError("SigninUI_ItemList.InitItemList.dayItem can't be null");
                }

                
                
            }
            else
            {
                Debug.LogError("Award is null, please check Sign ID" + i);
            }
        }
        // After all cells exist, the particle show area is checked once against the camera and
        // panel.
        mParticleControl.CheckParticleShowArea(camera,panel);
        ScrollPanelToShowCurItem();
    }
    
    /// <summary>
    /// Assumes 8 cells per row: curIndex 10 becomes row 1. The row's offset minus half of (clip
    /// height minus one cell) puts that row near the middle. With CellHeight 100 and a clip height
    /// of 500, row 3 scrolls by 300 minus 200, which is 100. The position is reset first so the
    /// move starts from the top, and the result is then kept within bounds.
    /// </summary>
    private void ScrollPanelToShowCurItem()
    {
        if (curItem != null)
        {
            curIndex = curIndex / 8;
            float lOffset = m_ItemsGrid.CellHeight * curIndex;
            float lBoundHeight = (m_dragPanel.panel .clipRange.w - m_ItemsGrid.CellHeight)/2;
            float lScroll = lOffset - lBoundHeight; 
            m_dragPanel.ResetPosition();
            m_dragPanel.MoveRelative(new Vector3(0f,lScroll,0f),true);
            m_dragPanel.RestrictWithinBounds(true);
        }
    }
    
    /// <summary>
    /// itemId is the cell's position in the cache's ItemList. Values below 0 or past the end are
    /// logged and change nothing.
    /// </summary>
    public void UpdateItemById(int itemId, SigninState state)
    {
        List<SigninUI_DayItem> lItemList = m_DayItemsCache.ItemList;
        if (itemId < lItemList.Count && itemId >= 0)
        {
            lItemList[itemId].UpdateTags(state);
        }
        else
        {
            Debug.LogError("Index of Signin Item is out of range. Id:" + itemId + ", Count:" + lItemList.Count);
        }
    }
    
    public void DestroyAllItem()
    {
        // Returns all cells to the cache. InitItemList calls this first, so a rebuild never stacks
        // new cells onto old ones.
        DayItemsCache.ResetCache();
    }
    
    /// <summary>
    /// Passed to the cache when it is first created; it has no effect after that.
    /// </summary>
    [SerializeField]
	private Vector3 m_Offset = Vector3.zero;
}
