/*
 * Lists the items that can be decomposed, taken from ClothDecomposeData.Decompose, and runs a
 * check mode in which up to m_MaxDecomposeCount items are selected. Each check adds that item's
 * low and high debris counts to running totals shown on the labels and on the bin. The first bin
 * click enters check mode. The second builds the item-type array and confirmation text, asks
 * yes/no, and DoDecompose sends the request. On success the grid leaves check mode, the bin plays
 * its success step and then shows the debris toast and surprise rewards, and the list is rebuilt.
 * If the decompose config is missing, RefreshGrid requests it and rebuilds when the reply arrives.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using PrideLor.Client.Logic.ClothDecompose;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Network.ClothDecompose;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Logic;

public class UIClothDecomposeGrid : UIClothDecomposeGridBase {
    [SerializeField]
    private UIClothDecomposeBin m_Bin;
    [SerializeField]
    private GameObject m_ExitCheck;
    [SerializeField]
    private UILabel m_LblLowDebrisCount;
    [SerializeField]
    private UILabel m_LblHighDebrisCount;
    [SerializeField]
    private GameObject m_GoMoney;
    /// <summary>
    /// This cap is compared against m_CheckedList.Count when an item is checked.
    /// </summary>
    [SerializeField]
    private int m_MaxDecomposeCount = 99;
    /// <summary>
    /// The totals are summed over the checked items in check mode, or taken from the single item
    /// passed to OnClickItem.
    /// </summary>
    private ushort m_LowDebris = 0;
    private ushort m_HighDebris = 0;
    private List<CItemBase> m_CheckedList = null;
    private ItemFilter<CItemBase> m_ItemFilter;
    public bool IsCheckMode {
        get {
            return this.m_IsCheckMode;
        }
        // Either value resets both totals but keeps m_CheckedList. It toggles the exit button
        // against the money display, opens or closes the bin, and refreshes the cells and labels.
        private set {
            this.m_IsCheckMode = value;
            UIUtils.SetActive(this.m_ExitCheck, value);
            UIUtils.SetActive(this.m_GoMoney, !value);
            this.m_LowDebris = 0;
            this.m_HighDebris = 0;
            if (m_Bin != null) {
                m_Bin.IsOpen = value;
            }
            RefreshState();
            this.RefreshLables();
        }
    }
    private bool m_IsCheckMode;
    public override ESerchUIUseAddress SerchUIUseAddress {
        get {
            return ESerchUIUseAddress.ClothDecompose;
        }
    }

    #region implemented abstract members of UIClothDecomposeGridBase

    protected override IItemFilter ItemFilter {
        get {
            return m_ItemFilter;
        }
    }

    #endregion

    #region  private function overrid monobehaviour
    void Awake() {
        // Forcing false here puts the widgets into the normal, non-check layout from the start.
        this.IsCheckMode = false;
    }

    void Start() {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetClothDecomposeInfoResult, this.OnGetClothDecomposeInfoResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ClothDecomposeResult, this.OnClothDecomposeResult);
    }

    #endregion
    #region private function common logic

    public override void RefreshGrid() {
        // Checks are cleared before the rebuild, so a rebuilt list never keeps stale selections or
        // totals.
        ClearCheckResult();

        this.RefreshLables();
        if (ClothDecomposeData.HasDecomposeConfig) {
            m_ItemFilter = ClothDecomposeData.Decompose;
            if (m_Grid != null && m_ItemFilter != null) {
                m_Grid.RefreshGrid<CItemBase>(this.m_ItemFilter.CurrentList, this);
            }
        } else {
            // OnGetClothDecomposeInfoResult calls back into RefreshGrid once the config has
            // arrived.
            MsgSender.SendMsg<GameMsg_C2S_GetClothDecomposeInfo>(null,
                GameMsgType.MSG_S2C_GetClothDecomposeInfoResult);
        }
    }

    public override void RefreshState() {
        if (this.m_Grid != null) {
            this.m_Grid.RefreshState();
        }
    }

    protected override void OnDataChanged() {
        // Any filter change that alters the data rebuilds the whole grid, which also drops the
        // current checks.
        RefreshGrid();
    }
    #endregion
    #region public function

    public override void CloseGrid() {
        base.CloseGrid();
        // Closing the grid always leaves check mode.
        this.IsCheckMode = false;
    }

    /// <summary>
    /// The out parameters overwrite the totals with this one item's counts rather than adding to
    /// them. A null item keeps the previous totals but still refreshes the labels.
    /// </summary>
    public void OnClickItem(CItemBase itemBase) {
        if (itemBase != null && itemBase.ItemInfo != null) {
            ClothDecomposeData.ComputeDebrisCount(
                itemBase.ItemInfo.m_EffectLevel, (ItemCloth_Type)itemBase.ItemInfo.GetClothPos(),
                out m_LowDebris, out m_HighDebris);
        }
        RefreshLables();
    }

    /// <summary>
    /// Returns false only when a new check would pass the cap. For example, with the cap at 99 and
    /// 99 items checked, the next check shows a tip, leaves the totals unchanged, and returns
    /// false. Checking an item already in the list, or unchecking one not in it, changes nothing
    /// and returns true.
    /// </summary>
    public bool OnCheckItem(bool isChecked, CItemBase itemBase) {
        bool accepted = true;
        ushort lowDebris = 0;
        ushort heightDebris = 0;
        if (itemBase != null && itemBase.ItemInfo != null) {
            ClothDecomposeData.ComputeDebrisCount(
                itemBase.ItemInfo.m_EffectLevel, (ItemCloth_Type)itemBase.ItemInfo.GetClothPos(),
                out lowDebris, out heightDebris);
        }
        // The list is created on the first check. IsChecked treats a null list as nothing checked.
        if (m_CheckedList == null) {
            m_CheckedList = new List<CItemBase>();
        }
        if (m_CheckedList != null) {
            if (isChecked && !m_CheckedList.Contains(itemBase)) {
                if (m_CheckedList.Count < m_MaxDecomposeCount) {
                    m_CheckedList.Add(itemBase);
                    m_LowDebris += lowDebris;
                    m_HighDebris += heightDebris;
                } else {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("ClothDecompose_OverCounts"), null);
                    accepted = false;
                }
            } else if (!isChecked && m_CheckedList.Remove(itemBase)) {
                 m_LowDebris -= lowDebris;
                 m_HighDebris -= heightDebris;
            }
        }
        RefreshLables();
        return accepted;
    }

    public void DoDecompose(object arr) {
        // arr is the uint[] built by ComputeDecomposeArr and passed through the yes/no box. Any
        // other type leaves m_listItemType null.
        MsgSender.SendMsg<GameMsg_C2S_ClothDecompose>((GameMsg_C2S_ClothDecompose msg) => {
            if (msg != null) {
                msg.m_listItemType = arr as uint[];
            }
        }, GameMsgType.MSG_S2C_ClothDecomposeResult);
    }

    /// <summary>
    /// Labels are not refreshed here; callers do that afterwards.
    /// </summary>
    private void ClearCheckResult() {
        if (m_CheckedList != null) {
            m_CheckedList.Clear();
        }
        m_LowDebris = 0;
        m_HighDebris = 0;
    }

    private void RefreshLables() {
        UIUtils.LabelShow(this.m_LblLowDebrisCount, m_LowDebris);
        UIUtils.LabelShow(this.m_LblHighDebrisCount, m_HighDebris);
        if (m_Bin != null) {
            m_Bin.RefreshCount(m_CheckedList == null ? 0 : m_CheckedList.Count, m_MaxDecomposeCount);
        }
    }

    private void OnGetClothDecomposeInfoResult(GameMsgBase Msg) {
        if (ClothDecomposeData.HasDecomposeConfig) {
            RefreshGrid();
        } else {
            Debug.LogWarning("UIClothDecomposeGrid.OnGetClothDecomposeInfoResult cloth decompose get data fail");
        }
    }

    /// <summary>
    /// Only success is handled; an error code is ignored without feedback. The toast and surprise
    /// reward wait for the bin's success callback, so they do not appear when m_Bin is null.
    /// </summary>
    private void OnClothDecomposeResult(GameMsgBase Msg) {
        GameMsg_S2C_DecomposeResult result = Msg as GameMsg_S2C_DecomposeResult;
        if (result != null) {
            if (result.m_Error == EClothDecomposeError.EClothDecomposeError_Scuess) {
                IsCheckMode = false;
                if (m_Bin != null) {
                    m_Bin.OnDecomposeSuc(()=>{
                        this.ShowDebrisToast(result.m_listDebris);
                        this.ShowSurpriseReward(result.m_listSurprise);
                    });
                }
                RefreshGrid();
            }
        } else {
            Debug.LogError("ClothDecomposeLogic.OnClothDecomposeResult parse msg failed");
        }
    }

    private void OnClickBin() {
        if (!IsCheckMode) {
            IsCheckMode = true;
        } else {
            // With nothing checked, a tip is shown and check mode stays on.
            int tCount = m_CheckedList == null ? 0 : m_CheckedList.Count;
            if (tCount > 0) {
                uint[] arr = null;
                string text = null;
                ClothDecomposeData.ComputeDecomposeArr(m_CheckedList, out arr, out text);
                TipsBoxMgr.ShowYesNoTipsBox(text, DoDecompose, arr);
            } else {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("ClothDecompose_EmptyCounts"), null);
            }
        }
    }

    private void OnChickExitCheckMode() {
        // Clearing comes before the mode change because the IsCheckMode setter refreshes the
        // labels, so the bin count shows 0.
        ClearCheckResult();
        IsCheckMode = false;
        this.RefreshState();
    }

    public bool IsChecked(CItemBase m_Data) {
        return m_CheckedList != null && m_CheckedList.Contains(m_Data);
    }

    /// <summary>
    /// Entries with a null element or an item id ItemDataMgr cannot resolve are skipped. The others
    /// are joined with the comma tip and prefixed with the success tip. For two resolved debris the
    /// toast reads Suc + "A…" + comma + "B…". If nothing resolves, no toast is shown.
    /// </summary>
    private void ShowDebrisToast(RewardItemElem[] debrisArr) {
        StringBuilder tStr = new StringBuilder();
        RewardItemElem tItem = null;
        CItemInfo tInfo = null;
        for (int i = 0, imax = debrisArr == null ? 0 : debrisArr.Length; i < imax; i++) {
            tItem = debrisArr[i];
            if (tItem == null) {
                continue;
            }
            tInfo = ItemDataMgr.GetByID(tItem.ItemId);
            if (tInfo == null) {
                continue;
            }
            if (tStr.Length > 0) {
                tStr.Append(SystemTips.GetTipsContent("All_Comma"));
            }
            tStr.Append(
                SystemTips.GetTipsContent("ClothDecompose_Debris", tInfo.m_strName, tItem.Count));
        }
        if (tStr.Length > 0) {
            tStr.Insert(0, SystemTips.GetTipsContent("ClothDecompose_Suc"));
        }
        if (tStr.Length > 0) {
            DynamicPrefabMgr.Instance.ToastTips.ShowToast(tStr.ToString());
        }
    }

    /// <summary>
    /// The reward window opens only for a non-empty surprise list, which is copied into a new List
    /// for SetReward.
    /// </summary>
    private void ShowSurpriseReward(RewardItemElem[] m_listSurprise) {
        if (m_listSurprise != null && m_listSurprise.Length > 0) {
            RewardWndParam reward = new RewardWndParam();
            reward.m_type = RewardWndType.ClothDecomposeSurprise;
            reward.SetReward(new List<RewardItemElem>(m_listSurprise));
            CommonLogicData.UnityLogic.ShowUISync(UIFlag.ui_reward, reward);
        }
    }
    #endregion
}
