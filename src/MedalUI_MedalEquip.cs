/*
 * Runs the medal wearing page: it keeps the player's selection of medals to show, switches a hook
 * mode on and off, and hands paging and item drawing to MedalUI_MedalEquipList. Server replies
 * registered in Start drive the redraws: equip list info rebuilds the page state, medal info and
 * show changes refresh the list, and score and rule replies update the score label and help panel.
 * Score and rule text come from MedalData when already fetched and are otherwise requested first.
 * Finishing hook mode sends the selection to the server, while cancelling restores it from
 * MedalData.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Medal;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Medal;
using UnityEngine;

//佩戴界面控制====勋章
public class MedalUI_MedalEquip : NetMonoBehaviour {
    [SerializeField]
    MedalUI_MedalEquipList m_medalEquipList = null;

    [SerializeField]
    int m_nItemCount = 0;

    [SerializeField]
    GameObject m_btnOpenHookModel = null;
    [SerializeField]
    GameObject m_btnFinishHookModel = null;
    [SerializeField]
    GameObject m_btnCancelHookModel = null;

    [SerializeField]
    UILabel m_LblScore = null;

    [SerializeField]
    Glob_HelpCtrl m_RuleCtrl = null;

    int m_nMaxPage = 0;
    public int MaxPage {
        get {
            return m_nMaxPage;
        }
    }

    public int ItemCount {
        get {
            return m_nItemCount;
        }
    }

    private bool m_isHookModel = false;
    public bool IsHookModel {
        get {
            return m_isHookModel;
        }
    }

    /// <summary>
    /// Working copy of the shown medal IDs. InitEquipList and OnClick_CancelHookModel replace it
    /// with a new list, so a reference taken earlier from ListSelect goes stale.
    /// </summary>
    List<int> m_listSelectItems = new List<int>();
    public List<int> ListSelect {
        get {
            return m_listSelectItems;
        }
    }

    // Use this for initialization
    void Start() {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MEDAL_ACT_INFO, OnMsg_GetEquipList);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GET_MEDALINFO, OnMsg_GetMedalInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MEDAL_SHOW, OnMsg_SetMedalShow);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetMedalScore, OnGetMedalScore);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MEDALSCORE_DESCRIBE, OnGetMedalScoreDescribe);
    }

    void OnGetMedalScore(GameMsgBase Msg) {
        ShowMedalScore();
    }

    void ShowMedalScore() {
        m_LblScore.text = MedalData.MedalScore.ToString();
    }

    void OnGetMedalScoreDescribe(GameMsgBase Msg) {
        ShowRule();
    }

    /// <summary>
    /// 收到服务器反馈，得到勋章信息
    /// </summary>
    /// <param name="msg"></param>
    void OnMsg_GetMedalInfo(GameMsgBase msg) {
        m_medalEquipList.RefreshMedalEquipList();
    }

    /// <summary>
    /// 收到服务器反馈，得到当前已使用的勋章列表（使用了的key）
    /// </summary>
    /// <param name="msg"></param>
    void OnMsg_GetEquipList(GameMsgBase msg) {
        InitEquipList();
    }

    /// <summary>
    /// 收到服务器反馈，设置勋章
    /// </summary>
    /// <param name="msg"></param>
    void OnMsg_SetMedalShow(GameMsgBase msg) {
        m_medalEquipList.RefreshMedalEquipList();
    }

    /// <summary>
    /// 群发消息显示使用的勋章界面
    /// </summary>
    public void ShowMedalUsingPage() {
        // The score is fetched once; later openings reuse the value in MedalData, and the
        // OnGetMedalScore reply draws it.
        if (MedalData.HasGetScore) {
            ShowMedalScore();
        } else {
            NetworkMgr.SendMsg(new GameMsg_C2S_GetMedalScore());
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_C2S_GetMedalScore);
        }

        InitEquipList();
    }

    /// <summary>
    /// 刷新勋章佩戴状态
    /// </summary>
    public void InitEquipList() {
        m_listSelectItems = new List<int>(MedalData.ListMedalOnShow);

        // Ceiling division: 5 owned medals with ItemCount 2 gives (5 + 2 - 1) / 2 = 3 pages, and 0
        // medals gives 0.
        m_nMaxPage = (MedalData.AlreadyHasCount + ItemCount - 1) / ItemCount;
        // Reopening always leaves hook mode, so any half-done selection is dropped together with
        // the copy taken above.
        EnableHookModelBtns(false);
        m_isHookModel = false;
        m_medalEquipList.InitMedalEquip();
    }

    /// <summary>
    /// 点击有对应Key勋章控件上的小钩，钩选状态，并显示效果
    /// </summary>
    /// <param name="nKey"></param>
    public void ClickMedalItemHookBtn(int nKey) {
        // Clicking a selected medal unselects it. An unselected one is added only while fewer than
        // three are chosen; with three already chosen, a fourth click shows a tip and changes
        // nothing.
        if (m_listSelectItems.Contains(nKey)) {
            m_listSelectItems.Remove(nKey);
            m_medalEquipList.EnableHookIcon(nKey, false);
        } else {
            if (m_listSelectItems.Count < 3) {
                m_listSelectItems.Add(nKey);
                m_medalEquipList.EnableHookIcon(nKey, true);
            } else {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Medal_AlreadySelect3"), null);
            }
        }
    }

    public bool CheckMedalIsInSelectList(int nKey) {
        if (m_listSelectItems.Contains(nKey)) {
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// 点击勋章按钮。设置当前点击的勋章类型
    /// </summary>
    public void OnClick_OpenHookModel() {
        m_isHookModel = true;
        m_medalEquipList.EnableHookModel(m_isHookModel);
        EnableHookModelBtns(m_isHookModel);
    }

    public void OnClick_FinishHookModel() {
        m_isHookModel = false;
        m_medalEquipList.EnableHookModel(m_isHookModel);
        EnableHookModelBtns(m_isHookModel);

        if (m_listSelectItems.Equals(MedalData.ListMedalOnShow)) {
            return;
        }

        // A copy is sent so later clicks do not alter the list held by the message; the
        // MSG_S2C_MEDAL_SHOW reply then refreshes the page.
        GameMSg_C2S_SetMedalShow sendMsg = new GameMSg_C2S_SetMedalShow();
        sendMsg.m_listIDs = new List<int>(m_listSelectItems);
        NetworkMgr.SendMsg(sendMsg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_C2S_MEDAL_SHOW);
    }

    public void OnClick_CancelHookModel() {
        m_isHookModel = false;
        m_medalEquipList.EnableHookModel(m_isHookModel);
        EnableHookModelBtns(m_isHookModel);
        
        // Cancel discards the edits by recopying the list from MedalData and redrawing, so the
        // hook icons match it again.
        m_listSelectItems = new List<int>(MedalData.ListMedalOnShow);
        m_medalEquipList.RefreshMedalEquipList();
    }

    /// <summary>
    /// Uses the same cache-or-request pattern as the score: the describe reply reaches
    /// OnGetMedalScoreDescribe, which shows the panel.
    /// </summary>
    void OnClick_Rule() {
        if (MedalData.HasGetDescribe) {
            ShowRule();
        } else {
            NetworkMgr.SendMsg(new GameMsg_C2S_MedalScoreDescribe());
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_C2S_MEDALSCORE_DESCRIBE);
        }
    }

    void ShowRule() {
        m_RuleCtrl.SetHelp(null, MedalData.ScoreDescribe);
        m_RuleCtrl.Show();
    }

    /// <summary>
    /// The open button and the finish and cancel pair are never shown at the same time.
    /// </summary>
    void EnableHookModelBtns(bool isEnable) {
        m_btnOpenHookModel.SetActive(!isEnable);
        m_btnFinishHookModel.SetActive(isEnable);
        m_btnCancelHookModel.SetActive(isEnable);
    }

    /// <summary>
    /// 释放所有佩戴用到的资源
    /// </summary>
    public void ClearAllEquipResources() {
        m_medalEquipList.FreeResources();
    }
}
