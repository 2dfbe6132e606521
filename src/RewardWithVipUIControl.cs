/*
 * Builds a reward window that lists several reward groups. Each group is a titled row holding a
 * grid of cells for items, money, bound money, numeric rewards, a medal and cards, and cells are
 * marked as VIP rewards when the group's reward type is above zero. RewardWithVipUIControl fetches
 * any medal info it lacks from the server before building. It then lays rows out top to bottom by
 * moving a shared position, m_VecRewardPos, down by each row's height. RewardWithVipItem fills one
 * row and reports its height back through SetItemRewardPos. RewardWithVipGlobItem configures one
 * cell, and both rows and cells come from DragpanelItemCache pools that are reset before each
 * rebuild.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.Medal;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.Medal;


// 展示拥有vip属性的奖励
/// <summary>
/// 物品奖励界面奖励物品控制，
/// </summary>
public class RewardWithVipGlobItem : DragpanelItem
{
    /// <summary>
    /// 物品
    /// </summary>
    [SerializeField]
    private GlobUI_GoodsItem m_GlobItem;

    /// <summary>
    /// 卡牌
    /// </summary>
    [SerializeField]
    private MedalUI_MedalEquipItem m_MedalItem;

    /// <summary>
    /// 物品node
    /// </summary>
    [SerializeField]
    private GameObject m_ItemIcom;

    /// <summary>
    /// 物品是vip的node
    /// </summary>
    [SerializeField]
    private GameObject m_IsVip;

    /// <summary>
    /// 物品加载中
    /// </summary>
    [SerializeField]
    private GameObject m_Loadinging;

    /// <summary>
    /// 卡牌没有资源
    /// </summary>
    [SerializeField]
    private GameObject m_NoRes;

    /// <summary>
    /// 物品按钮
    /// </summary>
    [SerializeField]
    private UIButtonMessage m_ButtonMessage;

    /// <summary>
    /// 奖章
    /// </summary>
    [SerializeField]
    private MedalGlodIcon m_MedalIcon;

    // 初试化vip相关节点
    public bool IsVipReward
    {
        // Write-only. It passes the flag to both the goods cell and the medal cell when they are
        // assigned.
        set
        {
            if (m_GlobItem != null)
            {
                m_GlobItem.IsVipReward = value;
            }
            if (m_MedalItem != null)
            {
                m_MedalItem.IsVipReward = value;
            }
        }
    }

    /// <summary>
    /// Each Init method shows the goods icon node and points the button's SendMessage at the goods
    /// cell before filling it. InitEquipItem instead hides that node and targets the medal icon.
    /// </summary>
    public void InitItemInfo(RewardItemElem rewardItem)
    {
        UIUtils.SetActive(m_ItemIcom, true);
        // 设置按钮SendMessage
        UIUtils.SetButtonMessageTarget(m_ButtonMessage, m_GlobItem);
        if (m_GlobItem != null)
        {
            // The goods cell receives the item ID, count and the reward's m_nMatune value as
            // given.
            m_GlobItem.InitGlobItem(rewardItem.m_nItemID, rewardItem.m_nCount, rewardItem.m_nMatune);
        }
    }

    // 初始化卡牌显示
    public void InitCardInfo(ICardFrameItemInfo cardInfo)
    {
        UIUtils.SetActive(m_ItemIcom, true);
        // 设置按钮SendMessage
        UIUtils.SetButtonMessageTarget(m_ButtonMessage, m_GlobItem);
        // A null card still leaves the icon node shown and the button retargeted, but the goods
        // cell keeps its previous content.
        if (cardInfo == null)
        {
            return;
        }
        if (m_GlobItem != null)
        {
            m_GlobItem.InitGlobItem(cardInfo);
        }
    }

    /// <summary>
    /// 初始化金钱
    /// </summary>
    public void InitMoney(int money)
    {
        UIUtils.SetActive(m_ItemIcom, true);
        // 设置按钮SendMessage
        UIUtils.SetButtonMessageTarget(m_ButtonMessage, m_GlobItem);
        if (m_GlobItem != null)
        {
            m_GlobItem.InitMoney(money);
        }
    }

    /// <summary>
    /// 初始化绑定金钱
    /// </summary>
    public void InitBindMB(int bindMoney)
    {
        UIUtils.SetActive(m_ItemIcom, true);
        // 设置按钮SendMessage
        UIUtils.SetButtonMessageTarget(m_ButtonMessage, m_GlobItem);
        if (m_GlobItem != null)
        {
            m_GlobItem.InitMbindcoin(bindMoney);
        }
    }

    public void InitNumericalInfo(ItemNumerical_Type type, int typeValue)
    {
        UIUtils.SetActive(m_ItemIcom, true);
        // 设置按钮SendMessage
        UIUtils.SetButtonMessageTarget(m_ButtonMessage, m_GlobItem);
        if (m_GlobItem != null)
        {
            // The last argument is true only when the common UI atlas is loaded.
            m_GlobItem.InitGlobItem(type, typeValue, CommonUI.AtlasCommonUIPic == null ? false : true);
        }
    }

    /// <summary>
    /// 供外界调用
    /// </summary>
    /// <param name="tempInfo"></param>
    public void InitEquipItem(MedalInfo tempInfo)
    {
        // The goods icon, loading and no-resource nodes are all hidden, so a medal cell shows only
        // what m_MedalItem draws.
        UIUtils.SetActive(m_ItemIcom, false);
        UIUtils.SetActive(m_Loadinging, false);
        UIUtils.SetActive(m_NoRes, false);
        // 设置按钮SendMessage
        UIUtils.SetButtonMessageTarget(m_ButtonMessage, m_MedalIcon);

        if (m_MedalItem != null)
        {
            m_MedalItem.InitEquipItem(tempInfo);
        }
    }

}


/// <summary>
/// 拥有奖品物品的控制器
/// </summary>
public class RewardWithVipItem : DragpanelItem
{
    /// <summary>
    /// 奖品名字
    /// </summary>
    [SerializeField]
    private UILabel m_LabelContent;

    // 栅格
    [SerializeField]
    private UISimpleGrid m_SimpleGrid;

    /// <summary>
    /// Prefab that the cell cache clones for each reward cell in this row.
    /// </summary>
    [SerializeField]
    private GameObject m_GoPrefab;

    /// <summary>
    /// The owning window, stored so this row can push its height back into the window's layout
    /// position.
    /// </summary>
    private RewardWithVipUIControl m_Control;

    private DragpanelItemCache<RewardWithVipGlobItem> m_ReawrdItemCache;

    /// <summary>
    /// Sets the row text, moves the window's layout position down by this row's height, then fills
    /// the cells. The window has already placed this row, so the moved position is where the next
    /// row goes.
    /// </summary>
    public void SetRewardItem(RewardItemAndMoney rewardInfo, string content, RewardWithVipUIControl control)
    {
        m_Control = control;
        m_LabelContent.text = content;
        // Counts every cell InitItemList will fill, cards included.
        int nCount = rewardInfo.m_ListRewardItems.Count;
        // Only non-null card entries are counted, which matches InitItemList skipping null
        // entries.
        if (rewardInfo.m_nListCardID != null)
        {
            for (int i = 0; i < rewardInfo.m_nListCardID.Count; i++)
            {
                if (rewardInfo.m_nListCardID[i] != null)
                {
                    nCount++;
                }
            }
        }
        if (rewardInfo.m_nMoney > 0)
        {
            nCount++;
        }
        if (rewardInfo.m_nBindMoney > 0)
        {
            nCount++;
        }
        if (rewardInfo.m_DicNumericalReward != null && rewardInfo.m_DicNumericalReward.Count != 0)
        {
            nCount += rewardInfo.m_DicNumericalReward.Count;
        }
        if (rewardInfo.m_nMedalID > 0)
        {
            nCount++;
        }
        // Rounds up to whole grid lines. With MaxPerLine 4 and 6 cells, 6 / 4 gives 1 and the
        // remainder of 2 adds a line, so lineCount is 2.
        int lineCount = nCount / m_SimpleGrid.MaxPerLine;
        if (nCount % m_SimpleGrid.MaxPerLine != 0)
        {
            lineCount ++;
        }
        // The height is the line count times CellHeight plus a fixed 40. With 2 lines and a
        // CellHeight of 100, the window's position moves down by 240.
        Vector3 newPos = new Vector3(0, lineCount * m_SimpleGrid.CellHeight, 0f);
        newPos.y += 40;
        m_Control.SetItemRewardPos(newPos);
        InitItemList(rewardInfo.m_ListRewardItems, rewardInfo.m_nMoney, rewardInfo.m_nBindMoney, rewardInfo.m_nMedalID, rewardInfo.m_nRewardType, rewardInfo.m_DicNumericalReward, rewardInfo.m_nListCardID);
    }

    /// <summary>
    /// Fills cells in a fixed order: items, money, bound money, numeric rewards, medal, then cards.
    /// Each OccupyItem call takes the next pooled cell from the grid.
    /// </summary>
    private void InitItemList(List<RewardItemElem> itemList, int money, int bindMoney, int nMedalID, byte rewardType, Dictionary<PrideLor.Client.Common.ItemNumerical_Type, int> numItems, List<ICardFrameItemInfo> m_nListCardID)
    {

        if (m_ReawrdItemCache == null)
        {
            m_ReawrdItemCache = new DragpanelItemCache<RewardWithVipGlobItem>(m_GoPrefab, m_SimpleGrid);
        }
        // The cache is reset first so cells from an earlier call are reused rather than piling up.
        m_ReawrdItemCache.ResetCache();
        // Any nonzero reward type marks this row's money, bound money, numeric, medal and card
        // cells as VIP rewards.
        bool isVip = rewardType > 0 ? true : false;
        // 物品
        if (itemList != null)
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                RewardWithVipGlobItem curItem = m_ReawrdItemCache.OccupyItem();
                if (curItem != null)
                {
                    curItem.InitItemInfo(itemList[i]);
                }
            }
        }

        // 金钱
        if (money != 0)
        {
            RewardWithVipGlobItem curItem = m_ReawrdItemCache.OccupyItem();
            if (curItem != null)
            {
                curItem.InitMoney(money);
                curItem.IsVipReward = isVip;
            }
        }
        // 绑定金钱
        if (bindMoney != 0)
        {
            RewardWithVipGlobItem curItem = m_ReawrdItemCache.OccupyItem();
            if (curItem != null)
            {
                curItem.InitBindMB(bindMoney);
                curItem.IsVipReward = isVip;
            }
        }
        // 数值类型
        if (numItems != null)
        {
            
            foreach (var item in numItems)
            {
                RewardWithVipGlobItem curItem = m_ReawrdItemCache.OccupyItem();
                curItem.InitNumericalInfo(item.Key, item.Value);
                curItem.IsVipReward = isVip;
            }
        }
        // 勋章
        if (nMedalID > 0)
        {
            // Medal info is expected to be cached by the window's request in _InitWnd before rows
            // are built. When it is missing, an error is logged and no medal cell is taken.
            MedalInfo tempInfo = MedalData.GetMedalInfo(nMedalID);
            if (tempInfo != null)
            {
                RewardWithVipGlobItem curItem = m_ReawrdItemCache.OccupyItem();
                if (curItem != null)
                {
                    curItem.InitEquipItem(tempInfo);
                    curItem.IsVipReward = isVip;
                }
            }
            else
            {
                Debug.LogError("RewardWithVipItem CreateMedalItem, medalInfo can not be null.");
            }
        }
        // 卡牌
        if (m_nListCardID != null && m_nListCardID.Count > 0)
        {
            RewardWithVipGlobItem curItem = null;
            for (int i = 0; i < m_nListCardID.Count; i++)
            {
                if (m_nListCardID[i] == null)
                {
                    continue;
                }
                curItem = m_ReawrdItemCache.OccupyItem();
                if (curItem == null)
                {
                    continue;
                }
                curItem.InitCardInfo(m_nListCardID[i]);
                curItem.IsVipReward = isVip;
            }
        }
    }
}

/// <summary>
/// 通用奖励界面，标明是否是vip福利
/// </summary>
public class RewardWithVipUIControl : UIWnd
{
    /// <summary>
    /// 标题的文字
    /// </summary>
    [SerializeField]
    private UILabel m_LabelTitle;

    // 父对象
    [SerializeField]
    private Transform m_TransParent;

    // 滚动试图
    [SerializeField]
    private UIDraggablePanel m_DraggablePanel;

    // 栅格
    [SerializeField]
    private UISimpleGrid m_SimpleGrid;

    // 奖励预制
    [SerializeField]
    private GameObject m_GoRewardPrefab;

    /// <summary>
    /// Open-VIP entry, hidden on each build. It is shown at most once, above the second reward row,
    /// when that row is a VIP award and the player is not VIP.
    /// </summary>
    [SerializeField]
    private GameObject m_GoOpenVip;

    // 界面传进来的Param
    private RewardWithVipWndParam m_WndParam;

    // 玩家是否是vip
    private bool m_bPlayerIsVip;

    /// <summary>
    /// Running layout position for rows. InitInfo resets it to zero; each row is placed here and
    /// then moves it down by its own height through SetItemRewardPos.
    /// </summary>
    [HideInInspector]
    public Vector3 m_VecRewardPos = Vector3.zero;

    //从缓存里面取出来的物体
    private DragpanelItemCache<RewardWithVipItem> m_ItemCache;

    // 是否包含奖章
    private bool m_hasMedal;

    public override PrideLor.Client.Common.UIFlag UIID
    {
        get
        {
            return UIFlag.ui_rewardwithvip;
        }
    }

    void Start()
    {
        // Registered in Start. Each medal-info reply from the server triggers CreateWnd, which
        // completes the build that _InitWnd deferred.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GET_MEDALINFO, OnMsgGetMedalInfo);
    }

    private void OnMsgGetMedalInfo(GameMsgBase msg)
    {
        CreateWnd();
    }

    /// <summary>
    /// The previous m_WndParam is kept when no ExData is supplied. _InitWnd reads
    /// m_WndParam.m_ListRewards directly, so the parameter must be set by now.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null && wndData.ExData != null)
        {
            m_WndParam = wndData.ExData as RewardWithVipWndParam;
        }
        _InitWnd();
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        base.OnHideWnd();
    }

    /// <summary>
    /// Rebuilds from the stored parameters, then marks the window ready to show.
    /// </summary>
    public override void OnRefreshWnd()
    {
        _InitWnd();
        ReadyShow = true;
    }

    /// <summary>
    /// 查询奖章信息
    /// </summary>
    private void _InitWnd()
    {
        // Collects medal IDs whose info is not cached yet, one entry per reward that carries such
        // a medal.
        List<int> needReqID = new List<int>();
        m_hasMedal = false;
        for (int i = 0; i < m_WndParam.m_ListRewards.Count; i++ )
        {
            int medalId = m_WndParam.m_ListRewards[i].m_nMedalID;
            if (medalId == 0)
            {
                continue;
            }
            // m_hasMedal is reset on each showing and set here when any reward has a medal.
            m_hasMedal = true;
            if (MedalData.GetMedalInfo(medalId) == null)
            {
                needReqID.Add(m_WndParam.m_ListRewards[i].m_nMedalID);
            }
        }
        // When medals are missing, the build waits for the server reply handled by
        // OnMsgGetMedalInfo, and MsgWaitMgr waits on that reply type. Otherwise the window is
        // built at once.
        if (needReqID.Count > 0)
        {
            GameMsg_C2S_GetMedalInfo msgReq = new GameMsg_C2S_GetMedalInfo()
            {
                m_ListIDs = needReqID
            };
            NetworkMgr.SendMsg(msgReq);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GET_MEDALINFO);
        }
        else
        {
            CreateWnd();
        }
    }

    private void CreateWnd()
    {
        // m_bPlayerIsVip is read from the main player's attributes when they exist; otherwise it
        // keeps its last value.
        m_GoOpenVip.SetActive(false);
        if (CommonLogicData.MainPlayer != null && CommonLogicData.MainPlayer.RoleAttr != null)
        {
            m_bPlayerIsVip = CommonLogicData.MainPlayer.RoleAttr.IsVIP;
        }
        // The reward source is pushed here and removed again in OnClickConfirmBtn and
        // OnClickCloseBtn.
        VIPData.Instance.PushRewardFromToList(m_WndParam.m_nGetRewardFrom);
        InitInfo();
    }

    // 设置新的节点
    public void SetItemRewardPos(Vector3 offset)
    {
        // Only offset.y is subtracted, so rows stack downward while the x and z of the layout
        // position stay unchanged.
        Vector3 tempPos = m_VecRewardPos;
        tempPos.y -= offset.y;
        m_VecRewardPos = tempPos;
    }

    /// <summary>
    /// 初始化面板
    /// </summary>
    private void InitInfo()
    {
        if (!string.IsNullOrEmpty(m_WndParam.m_strTitle))
        {
            m_LabelTitle.text = m_WndParam.m_strTitle;
        }
        else
        {
            m_LabelTitle.text = SystemTips.GetTipsContent("RewardWithVip_Title");
        }
        // 为了滚动
        m_VecRewardPos = Vector3.zero;
        // This call must come after the reset above, because SetRewardInfo places rows starting
        // from m_VecRewardPos.
        SetRewardInfo();
    }

    /// <summary>
    /// 设置奖励信息
    /// </summary>
    private void SetRewardInfo()
    {
        // Ensures the open-VIP entry is inserted only once per build.
        bool bIsFirstOpenVip = true;
        m_GoOpenVip.SetActive(false);
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<RewardWithVipItem>(m_GoRewardPrefab, m_SimpleGrid);
        }
        m_ItemCache.ResetCache();

        for (int i = 0; i < m_WndParam.m_ListRewards.Count; i++)
        {
            RewardWithVipItem curItem = m_ItemCache.OccupyItem();
            if (curItem != null)
            {
                string strContent = string.Empty;
                    // The first row shows the caller's content text. The second row gets VIP text
                    // only when it is a VIP award and the player is VIP, and every other row has
                    // empty text.
                    if (i == 0)
                    {
                        strContent = m_WndParam.m_strContent;
                    }
                    else if (i == 1 && m_WndParam.m_ListRewards[i].m_nRewardType == (byte)PrideLor.Client.Data.MiShu.QuestItemAwardType.VipAward)
                    {
                        if (m_bPlayerIsVip)
                        {
                            strContent = SystemTips.GetTipsContent("RewardWithVip_IsVip");
                        }
                        else
                        {
                            strContent = string.Empty;

                            // For a non-VIP player, the open-VIP entry takes the current position.
                            // The layout then moves down 15 so the VIP row sits below it.
                            if (bIsFirstOpenVip)
                            {
                                bIsFirstOpenVip = false;
                                m_GoOpenVip.SetActive(true);
                                m_SimpleGrid.AddItemToGrid(m_GoOpenVip);
                                m_GoOpenVip.transform.parent = m_TransParent;
                                m_GoOpenVip.transform.localPosition = m_VecRewardPos;
                                m_GoOpenVip.transform.localScale = new Vector3(1, 1, 1);
                                m_VecRewardPos.y -= 15;
                            }
                        }
                    }
                // The row is placed before SetRewardItem runs, because that call moves
                // m_VecRewardPos down for the next row.
                curItem.transform.parent = m_TransParent;
                curItem.transform.localPosition = m_VecRewardPos;
                curItem.transform.localScale = new Vector3(1, 1, 1);
                curItem.SetRewardItem(m_WndParam.m_ListRewards[i], strContent, this);
            }

        }
        // 重置滚动视图
        m_DraggablePanel.ResetPosition();
        // Scrolling is turned off whenever any reward carries a medal and turned back on
        // otherwise, after the panel position is reset.
        if (m_hasMedal)
        {
            m_DraggablePanel.enabled = false;
        }
        else
        {
            m_DraggablePanel.enabled = true;
        }
    }

    /// <summary>
    /// 打开vip充值界面
    /// </summary>
    private void OnClcikOpenVip()
    {
        UIMgr.ShowUISync(UIFlag.ui_vip, UIID, null, UIID);
    }

    private void OnClickConfirmBtn()
    {
        if (m_WndParam != null)
        {
            // Confirm and close both remove the reward source pushed in CreateWnd. Confirm hides
            // the window by ID, while close also broadcasts the guide message during the
            // dance-group guide and closes this instance.
            VIPData.Instance.RemoveRewardFrom(m_WndParam.m_nGetRewardFrom);
        }
        UIMgr.HideUI(UIID);
    }

    private void OnClickCloseBtn()
    {
        if (m_WndParam != null)
        {
            VIPData.Instance.RemoveRewardFrom(m_WndParam.m_nGetRewardFrom);
        }
        if (DanceGroupBigMamaData.m_bInGuide)
        {
            Messenger.Broadcast("BIGMAMA_GUIDE_SHOWREWARD");
        }
        UIMgr.CloseUI(this);
    }
}
