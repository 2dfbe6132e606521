/*
 * Shows one reward tier of the item-reward activity: a label with the tier index, a claim button,
 * a coin item, and a grid of reward goods with an optional money entry. SetRewardLevItem must run
 * before any click handler, because it stores the tier info and the parent control that those
 * handlers read. It also reports the height the tier needs to the control through
 * SetItemRewardPos. Claiming first shows a yes/no exchange prompt, and only a Yes leads to the
 * control's ClickGetReward with the tier index. The goods widgets come from a cache that is
 * created on first use and reset on every setup.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;

public class ActivityUI_ItemRewardLevItem : DragpanelItem
{
    #region UI element

    [SerializeField]
    private UILabel m_RewardTarget;

    [SerializeField]
    private UIImageButton m_GetRewardBtn;

    [SerializeField]
    private UILabel m_BtnWord;

    [SerializeField]
    private UISimpleGrid m_RewardsGrid;

    [SerializeField]
    private GameObject m_ItemPrefab;

    [SerializeField]
    private GlobUI_GoodsItem m_CoinItem;

    [SerializeField]
    private UICheckboxExtern m_MatCheckbox;

    [SerializeField]
    private UICheckboxExtern m_ExchangeCheckbox;

    #endregion

    /// <summary>
    /// 父类
    /// </summary>
    private ActivityUI_ItemRewardControl m_Control = null;

    /// <summary>
    /// 节点信息
    /// </summary>
    private ItemRewardInfo m_info = null;

    /// <summary>
    /// 道具列表缓冲池
    /// </summary>
    private DragpanelItemCache<GlobUI_GoodsItemEx> m_ItemCache = null;

    #region Logic

    /// <summary>
    /// UI
    /// </summary>
    /// <param name="info"></param>
    public void SetRewardLevItem(ItemRewardInfo info, ActivityUI_ItemRewardControl control,Transform checkboxRoot)
    {
        // A null info only logs and returns, so m_info and m_Control keep whatever a previous call
        // stored.
        if (info == null)
        {
            Debug.Log("Set Reward Lev Item Error: info is null");
            return;
        }
        m_Control = control;
        m_info = info;

        // The label is filled with the tier index, not with the target amount.
        m_RewardTarget.text = SystemTips.GetTipsContent("ItemReward_TargetLev",
            null, info.m_nIndex.ToString());

        //设置未达到金额，不可点领取按钮
        if (AllActivityData.m_ItemRewardInfo.m_CoinCount >= info.m_nTarget)
        {
            // The button is enabled when the collected coin count reaches the tier target. For
            // example, a count of 50 against a target of 50 enables it, while 49 does not. The
            // outline effect marks the word as active.
            m_GetRewardBtn.isEnabled = true;
            m_BtnWord.effectStyle = UILabel.Effect.Outline;
        }
        else
        {
            m_GetRewardBtn.isEnabled = false;
            m_BtnWord.effectStyle = UILabel.Effect.None;
        }

        //延长节点底板的长度
        int nTotalCount = info.m_listItem.Count;
        // The money entry takes one grid cell, but only when the amount is positive.
        if (info.m_nMoney > 0)
        {
            nTotalCount++;
        }
        // This is a ceiling division over the grid width. For example, 5 goods plus money make 6
        // cells; with MaxPerLine 4, 6/4 gives 1, the remainder is 2, so nLine becomes 2.
        int nLine = nTotalCount / m_RewardsGrid.MaxPerLine;
        if (nTotalCount%m_RewardsGrid.MaxPerLine != 0)
        {
            nLine++;
        }
        // The height is lines times 0.8 of a cell, plus 80. For example, 2 lines with CellHeight
        // 100 give 160 + 80 = 240 on y.
        Vector3 vOffset = new Vector3(0,nLine*m_RewardsGrid.CellHeight*0.8f,0);
        vOffset.y += 80;
        // The control is dereferenced here, so it must not be null.
        m_Control.SetItemRewardPos(vOffset);

        // Both checkboxes join the same radio group root that the goods items receive below.
        SetRadioButtonRoot(m_MatCheckbox,checkboxRoot);
        SetRadioButtonRoot(m_ExchangeCheckbox,checkboxRoot);

        //金币通用道具
        m_CoinItem.InitGlobItem(info.m_nItemType, (ushort)info.m_nTarget, 0);
        //节点下的道具列表
        InitItemList(info.m_listItem, info.m_nMoney,checkboxRoot,control);
    }

    /// <summary>
    /// Null targets are skipped. The checkbox is detached from any group, unchecked without sending
    /// a message, and only then attached to the new root, so every setup starts with it unchecked
    /// in the new group.
    /// </summary>
    private void SetRadioButtonRoot(UICheckboxExtern target, Transform checkboxRoot)
    {
        if (target != null)
        {
            target.radioButtonRoot = null;
            target.CheckedWithoutSendMsg = false;
            target.radioButtonRoot = checkboxRoot;
        }
    }

    /// <summary>
    /// 发送领取請求
    /// </summary>
    private void OnClickGetBtn()
    {
        // The prompt is built from a one-entry list holding the activity item type and the target
        // count. RequestExchangeitem runs only if the player answers Yes.
        if (m_info != null)
        {
            //弹出Tips提示窗口（一键兑换道具提示）
            List<RewardItemElem> listReward = new List<RewardItemElem>();
            RewardItemElem elem = new RewardItemElem();
            elem.m_nItemID = m_info.m_nItemType;
            elem.m_nCount = (ushort)m_info.m_nTarget;
            listReward.Add(elem);
            
            var tips = GlobalFunc.GetExchangeTips(listReward);
            
            TipsBoxMgr.ShowYesNoTipsBox(tips, RequestExchangeitem, null);
        }
        else
        {
            Debug.LogError("ActivityUI_ItemRewardLevItem OnClickGetBtn m_info can not be null");
        }
    }

    /// <summary>
    /// 左边的共通道具点击函数
    /// </summary>
    private void OnClickLeftItem()
    {
        // Opens the item tip window for the activity's item type and passes ui_activitycenter in
        // its close list. When no info has been set, the click does nothing.
        if (null!=m_info)
        {
            ItemTipsWndData data = new ItemTipsWndData();
            data.m_itemID = m_info.m_nItemType;
            data.m_closeUI = new UIFlag[]{ UIFlag.ui_activitycenter };

            UIMgr.ShowUISync(UIFlag.ui_itemtip, UIFlag.ui_activity, data);
        }
    }

    /// <summary>
    /// 请求提取兑换道具
    /// </summary>
    private void RequestExchangeitem()
    {
        // This is called as the Yes handler from OnClickGetBtn, which has already checked m_info.
        m_Control.ClickGetReward(m_info.m_nIndex);
    }

    private void InitItemList(List<RewardItemElem> itemList, int money, Transform checkboxRoot, ActivityUI_ItemRewardControl control)
    {
        // The cache is bound to the prefab and grid once and reused; ResetCache releases earlier
        // entries before they are handed out again.
        if (null==m_ItemCache)
        {
            m_ItemCache = new DragpanelItemCache<GlobUI_GoodsItemEx>(m_ItemPrefab, m_RewardsGrid);
        }

        m_ItemCache.ResetCache();

        GlobUI_GoodsItemEx newItem = null;
        for (int i = 0; i < itemList.Count;i++)
        {
            // Null entries are skipped without taking a cell.
            if (itemList[i]==null)
            {
                continue;
            }
            newItem = m_ItemCache.OccupyItem();

            if (null==newItem)
            {
                continue;
            }

            newItem.InitGlobItem(itemList[i]);
            newItem.SetRadioButtonRoot(checkboxRoot);

            // Without a control, an item still gets its data and radio root but no preview
            // handler.
            if (null==control)
            {
                continue;
            }
            newItem.SetPreviewHandler(new Callback<CItemInfo>(control.OnClickPreview));
        }

        // The money cell is appended after all goods. It has no preview handler and no radio root,
        // so it stays outside the checkbox group.
        if (money!=0)
        {
            newItem = m_ItemCache.OccupyItem();
            if (newItem!=null)
            {
                newItem.InitMoney(money);
                newItem.SetPreviewHandler(null);
                newItem.SetRadioButtonRoot(null);
            }
        }
    }

    #endregion
}
