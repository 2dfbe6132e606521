/*
 * Fills one VIP level's page: the numbered privilege lines, the one-time reward grid and the daily
 * reward grid. Privilege lines are collected in order into a dictionary keyed by numbered title
 * and handed to VIPPrivilegeGrid. Reward cells come from two DragpanelItemCache pools that are
 * created on first use and reset on every fill, so the same component can be refilled as
 * VIPUI_InfoList pages between levels. Daily rewards are filled before privileges.
 */
using System.Collections.Generic;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.VIP;
using UnityEngine;

public class VIPUI_InfoItem : MonoBehaviour
{
    [SerializeField]
    private GameObject m_RewardArea;

    /// <summary>
    /// Passed only to the daily cache's constructor. The one-time reward cache is built without an
    /// offset.
    /// </summary>
    [SerializeField]
    private Vector3 m_DailyGridOffset = new Vector3(0, -75);

    [SerializeField]
    private GameObject m_DailyRewardArea;

    [SerializeField]
    private UILabel m_lblPrivilegeTitle;

    [SerializeField]
    private VIPPrivilegeGrid m_lblPrivilegeGrid;

    [SerializeField]
    private UISimpleGrid m_RewardsGrid;

    [SerializeField]
    private GameObject m_ItemPrefab;

    [SerializeField]
    private Transform m_PrivilegeArea;

    [SerializeField]
    private UILabel m_DailyRewardTitle;

    [SerializeField]
    private UISimpleGrid m_DailyRewardGrid;

    [SerializeField]
    private Transform m_DailyRewardContentArea;

    /// <summary>
    /// Pool for the one-time reward cells. It is created on the first InitItemList call and reset
    /// on each later one.
    /// </summary>
    private DragpanelItemCache<GlobUI_GoodsItem> m_ItemCache;

    /// <summary>
    /// Pool for the daily reward cells. It shares m_ItemPrefab with m_ItemCache but uses its own
    /// grid.
    /// </summary>
    private DragpanelItemCache<GlobUI_GoodsItem> m_DailyCache;

    /// <summary>
    /// Cleared and refilled on each SetVIPPrivilegeInfo call. Each key is the numbered title and
    /// each value the description, and the same instance is handed to the grid.
    /// </summary>
    private Dictionary<string, string> m_PrivilegeDescData = new Dictionary<string, string>();

    #region 内部逻辑

    /// <summary>
    /// A null info only logs an error and leaves the page as it was.
    /// </summary>
    public void InitVipPrivilegeInfo(CVIPPrivilegeInfo info)
    {
        if (info != null)
        {
            SetVipDailyReward(info);
            SetVIPPrivilegeInfo(info);
        }
        else
        {
            Debug.LogError("function InitVipPrivilegeInfo's parameter is null.");
        }
    }

    private void SetVIPPrivilegeInfo(CVIPPrivilegeInfo info)
    {
        m_lblPrivilegeTitle.text = SystemTips.GetTipsContent("VIP_Privilege_Title", string.Empty, info.m_nLevel.ToString());

        string vipTitle = string.Empty;
        string vipDesc = string.Empty;
        // vipLine rises only when a line is added, so numbering has no gaps. For example, with no
        // speaker effect and an exp bonus of 10, the lines are symbol (1), exp bonus (2) and name
        // color (3).
        int vipLine = 1;

        m_PrivilegeDescData.Clear();

        vipDesc = SystemTips.GetTipsContent("VIP_Symbol", string.Empty, info.m_nLevel.ToString());
        vipTitle = SystemTips.GetTipsContent("VIP_Privilege", vipLine);
        // The level symbol line is always first, and it is added regardless of any flags.
        m_PrivilegeDescData[vipTitle] = vipDesc;

        if (info.m_bSpeakerFontEffe)
        {
            vipLine++;
            vipDesc = SystemTips.GetTipsContent("VIP_Speaker_Effect");
            vipTitle = SystemTips.GetTipsContent("VIP_Privilege", vipLine);
            m_PrivilegeDescData[vipTitle] = vipDesc;
        }

        if (info.m_nExpRateBonus > 0)
        {
            vipLine++;
            vipDesc = SystemTips.GetTipsContent("VIP_Exp_Bonus", string.Empty, info.m_nExpRateBonus.ToString());
            vipTitle = SystemTips.GetTipsContent("VIP_Privilege", vipLine);
            m_PrivilegeDescData[vipTitle] = vipDesc;
        }

        // The name color line is always added, with m_nExpRateBonus as its argument.
        vipLine++;
        vipDesc = SystemTips.GetTipsContent("VIP_Role_Name_Color", string.Empty, info.m_nExpRateBonus.ToString());
        vipTitle = SystemTips.GetTipsContent("VIP_Privilege", vipLine);
        m_PrivilegeDescData[vipTitle] = vipDesc;

        if (info.m_bCanKickRoomPlayer)
        {
            vipLine++;
            vipDesc = SystemTips.GetTipsContent("VIP_Can_Kick");
            vipTitle = SystemTips.GetTipsContent("VIP_Privilege", vipLine);
            m_PrivilegeDescData[vipTitle] = vipDesc;
        }

        if (info.m_bExclusiveRoomAction)
        {
            vipLine++;
            vipDesc = SystemTips.GetTipsContent("VIP_Room_Action");
            vipTitle = SystemTips.GetTipsContent("VIP_Privilege", vipLine);
            m_PrivilegeDescData[vipTitle] = vipDesc;
        }

        if (info.m_bEnterRoomSoundEffe)
        {
            vipLine++;
            vipDesc = SystemTips.GetTipsContent("VIP_Room_Sound");
            vipTitle = SystemTips.GetTipsContent("VIP_Privilege", vipLine);
            m_PrivilegeDescData[vipTitle] = vipDesc;
        }

        if (!string.IsNullOrEmpty(info.m_strEnterRoomViewEffe))
        {
            vipLine++;
            vipDesc = SystemTips.GetTipsContent("VIP_Room_View");
            vipTitle = SystemTips.GetTipsContent("VIP_Privilege", vipLine);
            m_PrivilegeDescData[vipTitle] = vipDesc;
        }

        if (info.m_bExclusiveSelfInfoBoard)
        {
            vipLine++;
            vipDesc = SystemTips.GetTipsContent("VIP_Self_Info_Board");
            vipTitle = SystemTips.GetTipsContent("VIP_Privilege", vipLine);
            m_PrivilegeDescData[vipTitle] = vipDesc;
        }

        if (info.m_bVIPOnlineAnnounce)
        {
            vipLine++;
            vipDesc = SystemTips.GetTipsContent("VIP_Online_Announce");
            vipTitle = SystemTips.GetTipsContent("VIP_Privilege", vipLine);
            m_PrivilegeDescData[vipTitle] = vipDesc;
        }

        if (info.m_nMaxFriendCount > 0)
        {
            vipLine++;
            vipDesc = SystemTips.GetTipsContent("VIP_Friend_Maxcount", string.Empty, info.m_nMaxFriendCount.ToString());
            vipTitle = SystemTips.GetTipsContent("VIP_Privilege", vipLine);
            m_PrivilegeDescData[vipTitle] = vipDesc;
        }

        if (info.m_nBuyVitCount > 0)
        {
            vipLine++;
            vipDesc = SystemTips.GetTipsContent("VIP_BuyVitCount", string.Empty, info.m_nBuyVitCount.ToString());
            vipTitle = SystemTips.GetTipsContent("VIP_Privilege", vipLine);
            m_PrivilegeDescData[vipTitle] = vipDesc;
        }

        if (0 < info.m_nMaxCrystalAdd)
        {
            vipLine++;
            vipDesc = SystemTips.GetTipsContent("VIP_MaxCrystalAdd", null, info.m_nMaxCrystalAdd.ToString());
            vipTitle = SystemTips.GetTipsContent("VIP_Privilege", vipLine);
            m_PrivilegeDescData[vipTitle] = vipDesc;
        }

        if (0 < info.m_nMaxSweepAdd)
        {
            vipLine++;
            vipDesc = SystemTips.GetTipsContent("VIP_MaxSweepAdd", null, info.m_nMaxSweepAdd.ToString());
            vipTitle = SystemTips.GetTipsContent("VIP_Privilege", vipLine);
            m_PrivilegeDescData[vipTitle] = vipDesc;
        }

        if (0 < info.m_nFairyChallengeCount)
        {
            vipLine++;
            vipDesc = SystemTips.GetTipsContent("VIP_Fairy_ChallengeCount", null, info.m_nFairyChallengeCount.ToString());
            vipTitle = SystemTips.GetTipsContent("VIP_Privilege", vipLine);
            m_PrivilegeDescData[vipTitle] = vipDesc;
        }

        if (0 < info.m_nFairyVipBuff)
        {
            vipLine++;
            vipDesc = SystemTips.GetTipsContent("VIP_Fairy_VIPBuff", null, info.m_nFairyVipBuff.ToString());
            vipTitle = SystemTips.GetTipsContent("VIP_Privilege", vipLine);
            m_PrivilegeDescData[vipTitle] = vipDesc;
        }

        if (info.m_nStorageCapacity > 0)
        {
            vipLine++;
            vipDesc = SystemTips.GetTipsContent("VIP_StorageCapacity", null, info.m_nStorageCapacity.ToString());
            vipTitle = SystemTips.GetTipsContent("VIP_Privilege", vipLine);
            m_PrivilegeDescData[vipTitle] = vipDesc;
        }

        if (info.m_nClothGroupCount > 0)
        {
            vipLine++;
            vipDesc = SystemTips.GetTipsContent("VIP_ClothGroupCount", null, info.m_nClothGroupCount.ToString());
            vipTitle = SystemTips.GetTipsContent("VIP_Privilege", vipLine);
            m_PrivilegeDescData[vipTitle] = vipDesc;
        }

        if (info.m_nStarShowRefreshCount > 0)
        {
            vipLine++;
            vipDesc = SystemTips.GetTipsContent("VIP_StarShowRefreshCount", null, info.m_nStarShowRefreshCount.ToString());
            vipTitle = SystemTips.GetTipsContent("VIP_Privilege", vipLine);
            m_PrivilegeDescData[vipTitle] = vipDesc;
        }

        if (info.m_nStarShowExecuteCount > 0)
        {
            vipLine++;
            vipDesc = SystemTips.GetTipsContent("VIP_StarShowExecuteCount", null, info.m_nStarShowExecuteCount.ToString());
            vipTitle = SystemTips.GetTipsContent("VIP_Privilege", vipLine);
            m_PrivilegeDescData[vipTitle] = vipDesc;
        }

        if (info.m_nClothBagCapacity > 0)
        {
            vipLine++;
            vipDesc = SystemTips.GetTipsContent("VIP_ClothBagCapacity", info.m_nClothBagCapacity);
            vipTitle = SystemTips.GetTipsContent("VIP_Privilege", vipLine);
            m_PrivilegeDescData[vipTitle] = vipDesc;
        }
        if (info.ClothComposeDailyRefresh > 0)
        {
            vipLine++;
            vipDesc = SystemTips.GetTipsContent("VIP_ClothComposeDailyRefresh", info.ClothComposeDailyRefresh);
            vipTitle = SystemTips.GetTipsContent("VIP_Privilege", vipLine);
            m_PrivilegeDescData[vipTitle] = vipDesc;
        }

        // The grid is optional. When it is unassigned, the dictionary is built but not shown.
        if (m_lblPrivilegeGrid != null)
        {
            m_lblPrivilegeGrid.InitData(m_PrivilegeDescData);
        }

        // Money counts as one extra cell. For example, 2 items plus money 500 gives 3 cells and
        // shows the area, while no items and money 0 hide it.
        var iItemCount = info.m_listItem.Count;
        if (info.m_nMoney > 0)
        {
            iItemCount++;
        }

        if (iItemCount > 0)
        {
            m_RewardArea.SetActive(true);

            InitItemList(info.m_listItem, info.m_nMoney);
        }
        else
        {
            m_RewardArea.SetActive(false);
        }
    }

    /// <summary>
    /// Resets the pool, then takes one cell per item in list order, then one money cell when money
    /// is not 0. A null cell from the pool is skipped.
    /// </summary>
    private void InitItemList(List<RewardItemElem> itemList, int money)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<GlobUI_GoodsItem>(m_ItemPrefab, m_RewardsGrid);
        }

        m_ItemCache.ResetCache();
        for (int i = 0; i < itemList.Count; ++i)
        {
            GlobUI_GoodsItem itemUI = m_ItemCache.OccupyItem();
            if (itemUI != null)
            {
                itemUI.InitGlobItem(itemList[i].m_nItemID, itemList[i].m_nCount, itemList[i].m_nMatune);
            }
        }

        if (money != 0)
        {
            GlobUI_GoodsItem itemUI = m_ItemCache.OccupyItem();
            if (itemUI != null)
            {
                itemUI.InitMoney(money);
            }
        }
    }

    /// <summary>
    /// Rounds rows up: the division gives full rows and the remainder adds one more. For example, 7
    /// items at 4 per line give 1 + 1 = 2 rows, multiplied by the cell height and the grid's y
    /// scale.
    /// </summary>
    private float CalcGridHeight(UISimpleGrid grid, int itemCount)
    {
        int rowCount = (itemCount % grid.MaxPerLine == 0) ? 0 : 1;
        rowCount += itemCount / grid.MaxPerLine;

        return rowCount * grid.CellHeight * grid.transform.localScale.y;
    }

    /// <summary>
    /// Only the y of the local position is replaced, and a null transform does nothing.
    /// </summary>
    private void SetRewardYPosition(Transform targetTrsf, float targetY)
    {
        if (targetTrsf != null)
        {
            var diff = targetTrsf.localPosition;
            diff.y = targetY;
            targetTrsf.localPosition = diff;
        }
    }

    /// <summary>
    /// The title is set even when m_DailyRewards is null. In that case the daily pool is not reset.
    /// </summary>
    private void SetVipDailyReward(CVIPPrivilegeInfo info)
    {
        if (info != null)
        {
            // growth is 1 and becomes 2 only when bound coins exist, and the growth cell appears
            // only in that case.
            int growth = 1;
            m_DailyRewardTitle.text = SystemTips.GetTipsContent("VIP_DailyRewardTitle", string.Empty, info.m_nLevel.ToString());

            if (info.m_DailyRewards != null)
            {
                if (m_DailyCache == null)
                {
                    m_DailyCache = new DragpanelItemCache<GlobUI_GoodsItem>(m_ItemPrefab, m_DailyRewardGrid,
                                                                            m_DailyGridOffset);
                }

                m_DailyCache.ResetCache();
                List<RewardItemElem> itemList = info.m_DailyRewards;
                GlobUI_GoodsItem itemUI = null;
                RewardItemElem itemData = null;
                for (int i = 0; i < itemList.Count; ++i)
                {
                    itemData = itemList[i];
                    // Null entries are logged and skipped, so there can be fewer cells than list
                    // entries.
                    if (itemData == null)
                    {
                        Debug.LogError("VIPUI_InfoItem SetVipDailyReward failed.RewardItemElem can not be null.");
                        continue;
                    }
                    itemUI = m_DailyCache.OccupyItem();
                    if (itemUI != null)
                    {
                        itemUI.InitGlobItem(itemData.m_nItemID, itemData.m_nCount, itemData.m_nMatune);
                    }
                }

                // Bound coins add two cells in order: the coin cell, then the growth cell.
                if (info.m_nBindMB > 0)
                {
                    growth++;
                    itemUI = m_DailyCache.OccupyItem();
                    if (itemUI != null)
                    {
                        itemUI.InitMbindcoin(info.m_nBindMB);
                    }

                    itemUI = m_DailyCache.OccupyItem();
                    if (itemUI != null)
                    {
                        itemUI.InitGrowth(growth);
                    }
                }
            }
        }
        else
        {
            Debug.LogError("function SetVipDailyReward's parameter is null.");
        }
    }

    #endregion
}
