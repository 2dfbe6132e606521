/*
 * Shows the level-up reward window: the new level, a normal reward list, a VIP reward list and the
 * icon of a newly unlocked function, then scales the content in. OnShowWnd takes the pending
 * reward data from LevelUpRewardData, hides every section and starts CreateItemLists. That
 * coroutine fills and lays out the sections, waits three frames and starts the scale tween, whose
 * completion callback OnScaleEnd turns the clipping panel back on and reveals the items. OnHideWnd
 * fires the one-shot hide callback, drops the reward source registered on show and clears all
 * lists. VIP status updates from the server refresh the VIP list title and buy button.
 */
using System.Collections.Generic;
using System.Collections;

using UnityEngine;

using PrideLor.Client.Network.Item;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Logic.LevelUp;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client;

using PrideLor.Client.Network;

public class LevelUp_Ctrl : UIWnd
{
    [SerializeField]
    private LevelUp_RewardList  m_ItemList_Normal;
    [SerializeField]
    private LevelUp_RewardList  m_ItemList_VIP;
    [SerializeField]
    private LevelUp_UnLockIconList  m_ListUnLockIcon;
    [SerializeField]
    private GameObject          m_BtnBuyVIP;
    [SerializeField]
    private GameObject          m_TweenPanel;
    [SerializeField]
    private UILabel             m_txtTitle;
    [SerializeField]
    private UIPanel             m_Panel;
    [SerializeField]
    private UIDraggablePanel    m_DraggablePanel;

    /// <summary>
    /// Reward data taken over from LevelUpRewardData on show; kept so OnHideWnd can still reach its
    /// hide callback.
    /// </summary>
    private LevUpRewardParam    m_CurItemParam;
    /// <summary>
    /// Vertical gap that ArrayDataObj adds after the normal list slot and after the VIP slot, even
    /// when that section is hidden.
    /// </summary>
    [SerializeField]
    private float               m_nPartSpace = 35f;

    public override UIFlag UIID
    {
        get 
        {
            return UIFlag.ui_rewardlevup;
        }
    }

    public override void OnShowWnd(WndData wndData)
    {
        // Stays off until OnScaleEnd turns it back on after the scale tween.
        m_Panel.enabled = false;
        FunIconHelper.Instance.Init();
        EnableAll(false);
        // Pairs with RemoveRewardFrom(5) in OnHideWnd; both calls must use the same value.
        VIPData.Instance.PushRewardFromToList(5);
        InitItemLists();
    }

    public override void OnHideWnd()
    {
        if (m_CurItemParam != null)
        {
            Callback cbOnHide = m_CurItemParam.m_OnHideReward;
            if (cbOnHide != null)
            {
                cbOnHide();
                // Cleared after the call, so the callback runs at most once for this data even if
                // the window is hidden again.
                m_CurItemParam.m_OnHideReward = null;
            }
        }
        
        VIPData.Instance.RemoveRewardFrom(5);
   
        ResetAll();
        base.OnHideWnd();
    }

    public void OnClick_Close()
    {
        UIMgr.CloseUI(this);
    }

    public void OnClick_BuyVIP()
    {
        UIMgr.ShowUISync(UIFlag.ui_vip, UIFlag.none, null, UIID);
    }

    private void InitItemLists()
    {
        m_CurItemParam = LevelUpRewardData.m_RewardData;
        // The static slot is emptied so the same reward data is not picked up by a later show.
        LevelUpRewardData.m_RewardData = null;

        List<int> listIcons = new List<int>();
        PlayerBase mPlayer = PrideLor.Client.Logic.CommonLogicData.MainPlayer;
        if (mPlayer != null)
        {
            int nFunLock = mPlayer.RoleAttr.FunUnLockID;
            // A zero ID adds no icon, so the unlock section stays hidden.
            if (nFunLock != 0)
            {
                listIcons.Add(nFunLock);
            }
        }
        else
        {
            Debug.LogError("LevelUp_Ctrl InitItemLists, PlayerBase can not be null.");
        }

        StartCoroutine(CreateItemLists(m_CurItemParam.m_ThisLev, m_CurItemParam.m_ThisLevReward, m_CurItemParam.m_ThisLevMoney, m_CurItemParam.m_ThisLevBindMCoin,
                m_CurItemParam.m_ThisLevVIPReward, m_CurItemParam.m_ThisLevVIPMoney, m_CurItemParam.m_ThisLevVIPBindMCoin, listIcons));
    }

    private IEnumerator CreateItemLists(ushort nLevel, List<RewardItemElem> itemNormals, int nMoneyNormal, int nMCoinNormal, List<RewardItemElem> itemVIPs, int nMoneyVIP, int nMCoinVIP, List<int> listIcons)
    {
        m_txtTitle.text = nLevel.ToString();

        // Each section is activated only when it has content; ArrayDataObj later relies on
        // activeSelf to decide which sections take space.
        if (itemNormals.Count != 0)
        {
            m_ItemList_Normal.CreateRewardItems(itemNormals, nMoneyNormal, nMCoinNormal, PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Reward_LevelUp"));
            m_ItemList_Normal.gameObject.SetActive(true);
        }

        if (itemVIPs.Count != 0)
        {
            string strWord = string.Empty;
            if (!VIPData.Instance.VIPInfo.m_bValid)
            {
                strWord = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Reward_LevelUpBuyVIP");
                // For a player without valid VIP, the buy button appears only once the guide step
                // is complete.
                if (PrideLor.Client.Logic.Guide.NewGuideData.m_GuideStepComplete)
                {
                    m_BtnBuyVIP.SetActive(true);
                }
                else
                {
                    m_BtnBuyVIP.SetActive(false);
                }
            }
            else
            {
                strWord = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("RewardWithVip_IsVip");
                m_BtnBuyVIP.SetActive(false);
            }

            m_ItemList_VIP.CreateRewardItems(itemVIPs, nMoneyVIP, nMCoinVIP, strWord);
            m_ItemList_VIP.gameObject.SetActive(true);
        }

        if (listIcons.Count != 0)
        {
            m_ListUnLockIcon.CreateIcons(listIcons, PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Reward_LevelUpUnLockFun") + ":");
            m_ListUnLockIcon.gameObject.SetActive(true);
        }

        m_txtTitle.gameObject.SetActive(true);
        // Runs after the sections are activated, because it positions only the active ones.
        ArrayDataObj();

        //等待下列表局部刷新
        yield return null;
        yield return null;
        yield return null;

        //播放动画
        if (m_TweenPanel != null)
        {
            // Starts at one tenth size and eases to full size in x and y over half a second, while
            // z stays 1. OnScaleEnd, the only place m_Panel is re-enabled, is reached through this
            // tween's completion callback.
            m_TweenPanel.transform.localScale = new Vector3(0.1f, 0.1f, 1);
            Hashtable hash = new Hashtable();
            hash["time"] = 0.5f;
            hash["easetype"] = iTween.EaseType.easeInOutBack;
            hash["x"] = 1;
            hash["y"] = 1;
            hash["oncomplete"] = "OnScaleEnd";
            hash["oncompletetarget"] = this.gameObject;
            iTween.ScaleTo(m_TweenPanel, hash);
        }

        //最后播放的功能，它播放完后表示可以显示了
        ReadyShow = true;
        // ReadyShow and the loading screen are both settled as soon as the tween starts, not when
        // it finishes, so the window counts as ready while it is still scaling.
        LoadingMgr.ShowLoading(false);
    }

    public void OnScaleEnd()
    {
        m_Panel.enabled = true;
        m_ItemList_Normal.ShowItems();
        m_ItemList_VIP.ShowItems();
        m_DraggablePanel.ResetPosition();
    }

    private void ResetAll()
    {
        m_ItemList_Normal.ClearAll();
        m_ItemList_VIP.ClearAll();
        m_ListUnLockIcon.ResetIcons();
    }

    /// <summary>
    /// Stacks the active sections downward from the origin. Example: with a normal list height of
    /// 120 and a gap of 35, the normal list sits at y 0 and the VIP list at y -155. With a VIP
    /// height of 80, the icons go to y -(155 + 80 + 35) = -270. If the normal list is hidden, the
    /// VIP list sits at y -35.
    /// </summary>
    private void ArrayDataObj()
    {
        float dh = 0f;

        if (m_ItemList_Normal.gameObject.activeSelf)
        {
            m_ItemList_Normal.transform.localPosition = Vector3.zero;

            dh += m_ItemList_Normal.GetHeight();
        }

        dh += m_nPartSpace;

        if (m_ItemList_VIP.gameObject.activeSelf)
        {
            m_ItemList_VIP.transform.localPosition = new Vector3(0f, -dh, 0f);

            dh += m_ItemList_VIP.GetHeight();
        }

        dh += m_nPartSpace;

        if (m_ListUnLockIcon.gameObject.activeSelf)
        {
            m_ListUnLockIcon.transform.localPosition = new Vector3(0f, -dh, 0f);
        }
    }

    private void EnableAll(bool isEnable)
    {
        m_ItemList_Normal.gameObject.SetActive(isEnable);
        m_ItemList_VIP.gameObject.SetActive(isEnable);
        m_ListUnLockIcon.gameObject.SetActive(isEnable);
        m_txtTitle.gameObject.SetActive(isEnable);
    }

    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateVIPInfo, OnUpdateVIPInfo);
    }

    /// <summary>
    /// Unlike CreateItemLists, this shows the buy button whenever the VIP info is not valid,
    /// without checking the guide step.
    /// </summary>
    public void OnUpdateVIPInfo(GameMsgBase msg)
    {
        string strWord = string.Empty;
        if (!VIPData.Instance.VIPInfo.m_bValid)
        {
            strWord = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Reward_LevelUpBuyVIP");
            m_BtnBuyVIP.SetActive(true);
        }
        else
        {
            strWord = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("RewardWithVip_IsVip");
            m_BtnBuyVIP.SetActive(false);
        }

        m_ItemList_VIP.SetTitle(strWord);
    }
}
