/*
 * Runs the newcomer quest window. On show it asks the server for the quest list and waits, then
 * fills the list when the reply arrives. Selecting an item shows its description, its first
 * target's progress, its rewards and a state button. Pressing that button requests the reward for
 * the selected quest. A success reply refreshes the list and pops up the reward window, while a
 * failure reply shows the error text. m_CurQuestItem is shared by selection, the claim request and
 * the reward popup.
 */
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.MiShu;
using PrideLor.Client.Network.MiShu;
using PrideLor.Client.Logic.Loading;
using System.Collections.Generic;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Data.MiShu;
using PrideLor.Client.Common;

public class UIFresherQuest_Ctrl : UIWnd
{

#region inspector
    [UnityEngine.SerializeField]
    FresherQuestItemList mFresherQuestList;
    [UnityEngine.SerializeField]
    FresherQuestUIStateBtn m_BtnGetReward;
    [UnityEngine.SerializeField]
    UILabel m_TargetTxtLabel;
    [UnityEngine.SerializeField]
    UILabel m_CompTxtLabel;
    [HideInInspector]
    public FresherQuestItem m_CurQuestItem;
    [UnityEngine.SerializeField]
    FresherQuestRewardItemList m_FresherQuestRewardItemList;
#endregion
    
#region implement
    public override UIFlag UIID
    {
        get { return UIFlag.ui_fresherquest; }
    }

    void Start()
    {
        // Registered once here; all later updates come through these three reply handlers.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFresherQuestRewardSuc, OnGetFresherQuestRewardSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFresherQuestRewardFail, OnGetFresherQuestRewardFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendFresherQuest, OnSendFresherQuest);
    }
        
    public override void OnShowWnd(WndData wndData)
    {
        GameMsg_C2S_SendFresherQuest sendQuest = new GameMsg_C2S_SendFresherQuest();
        NetworkMgr.SendMsg(sendQuest);
        // Waits for the list reply, after which OnSendFresherQuest rebuilds the list.
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_SendFresherQuest);
        base.OnShowWnd(wndData);

    }

    public void OnSelectItem(FresherQuestItem freshQuestInfo)
    {
       
        // A null selection keeps the previous item and display.
        if (freshQuestInfo != null)
        {
            m_CurQuestItem = freshQuestInfo;
            ShowQuestItem(freshQuestInfo.GetQuestItem);
        }
    }

    void ShowQuestItem(QuestItem qItem)
    {
        if (qItem == null)
        {
            UnityEngine.Debug.Log("Show Fresher Quest Item Error: qItem is null");
            return  ;
        }

        // Everything conditional is hidden first, so a quest without a doc or target does not keep
        // the last quest's text.
        HideAll();
       
        CFresherQuestDoc fresherSDoc = FresherQuestData.GetQuestDocByID(qItem.m_nQuestID);
        bool freshNoAccept = false;
        if (fresherSDoc != null)
        {
            string strLabel = string.Empty;
            if (qItem.m_listTarget.Count > 0)
            {
                QuestTargetSend target = qItem.m_listTarget[0];
                if (target != null)
                {
                    // Only the first target is shown, as completed over required; for example, 3
                    // of 5 gives "(3/5)".
                    strLabel = "(" + target.m_nCompleteCount + "/" + target.m_nRequireCount + ")";
                    m_TargetTxtLabel.text = fresherSDoc.m_QuestDes;
                    m_TargetTxtLabel.gameObject.SetActive(true);
                    m_CompTxtLabel.text = strLabel;
                    m_CompTxtLabel.gameObject.SetActive(true);
                }
            }
            // True when the doc's quest ID is not above FresherQuestData.m_CurrentQuest; stays
            // false if no doc was found. SetState below receives it with the quest state.
            freshNoAccept = fresherSDoc.m_QuestID <= FresherQuestData.m_CurrentQuest ? true : false;
        }
        List<RewardItemAndMoney> rewardItemAndMoneyList = FresherQuestData.GetQuestRewards(qItem);
        m_FresherQuestRewardItemList.ShowItemList(rewardItemAndMoneyList);

        // 显示领取按钮
        m_BtnGetReward.SetState((QuestState)qItem.m_nState,freshNoAccept);
        m_BtnGetReward.gameObject.SetActive(true);
    }

    void HideAll()
    {
        m_BtnGetReward.gameObject.SetActive(false);
        m_TargetTxtLabel.gameObject.SetActive(false);
        m_CompTxtLabel.gameObject.SetActive(false);
    }

    void OnGetFresherQuestRewardSuc(GameMsgBase msg)
    {     
        // The popup reads its rewards from m_CurQuestItem, so the selection must still be the
        // quest that was claimed.
        mFresherQuestList.RefreshItemList();        
        ShowGetRewardWnd();
    }

    void ShowGetRewardWnd()
    {
        if (m_CurQuestItem != null)
        {
            // 弹出奖励提示窗
            List<RewardItemAndMoney> rwardItemAndMoneyList = FresherQuestData.GetQuestRewards(m_CurQuestItem.GetQuestItem);

            string strTitle = SystemTips.GetTipsContent("VipReward_Type_3");
            string strContent = SystemTips.GetTipsContent("RewardWithVip_Content");
            byte nRewardType = (byte)RewardWithVipType.Quest;
            RewardWithVipWndParam param = new RewardWithVipWndParam(strTitle, strContent, nRewardType);
            param.SetReward(rwardItemAndMoneyList);
            UIMgr.ShowUISync(UIFlag.ui_rewardwithvip,param);
        }
    }

    void OnGetFresherQuestRewardFail(GameMsgBase msg)
    {
        GameMsg_S2C_GetFresherQuestRewardFail getRewardFail = msg as GameMsg_S2C_GetFresherQuestRewardFail;
        if (getRewardFail != null)
        {
            // The failure message carries a tips key, which is looked up for display.
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(getRewardFail.m_strError), null);
        }
    }

    void OnSendFresherQuest(GameMsgBase msg)
    {
        HideAll();
        _InitWnd();
    }
    
    void OnClickReturn()
    {
        UIMgr.CloseUI(this);
    }

    void OnStateBtnClickEvent()
    {       
        if (null != m_CurQuestItem)
        {
            GameMsg_C2S_GetFresherQuestReward getFresherQustReward = new GameMsg_C2S_GetFresherQuestReward();
            // Sends the selected quest's ID and blocks until either reply arrives.
            getFresherQustReward.m_nQuestID = m_CurQuestItem.GetQuestItem.m_nQuestID;
            NetworkMgr.SendMsg(getFresherQustReward);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetFresherQuestRewardSuc, GameMsgType.MSG_S2C_GetFresherQuestRewardFail);
        }
       
    }

    void _InitWnd()
    {    
        mFresherQuestList.InitItemList();         
    }
#endregion
}
