/*
 * Shows either the claim button or the claimed-reward label for one day's FresherRewardInfo,
 * choosing by its state. The owner sets CurRewardInfo and then calls Refresh. A click on the
 * button only runs OnGetRewardFunc, leaving the actual request to whoever assigned that callback.
 */
using UnityEngine;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Common;
using System;
using PrideLor.Client.Data.Tips;

public class FresherRewardGetRewardBtn : MonoBehaviour
{
    [SerializeField]
    UILabel m_LabelReward;         //  已领取的奖励描述文本
  
    [SerializeField]
    UIImageButton m_ImageBtn;
    
    [SerializeField]
    UILabel m_LabelBtn;

    public Action OnGetRewardFunc;

    public FresherRewardInfo CurRewardInfo
    {
        get;
        set;
    }

    public ERewardDay CurDay
    {
        get;
        set;
    }

    void OnGetReward()
    {
        if (OnGetRewardFunc != null)
        {
            OnGetRewardFunc();
        }
    }

    public void Refresh()
    {
        // A null CurRewardInfo, or a state not handled below, leaves the widgets as the previous
        // Refresh left them.
        if (CurRewardInfo != null)
        {
            FresherRewardInfo rewardInfo = CurRewardInfo;
            // An ID of 0 hides both widgets, whatever the state.
            if (rewardInfo.m_nID == 0)
            {
                m_LabelReward.gameObject.SetActive(false);
                m_ImageBtn.gameObject.SetActive(false);
            }
            else if (rewardInfo.m_bState == FresherRewardState.CannotReceive)
            {
                m_LabelReward.gameObject.SetActive(false);
                m_ImageBtn.gameObject.SetActive(true);
                                
                // CannotReceive shows the same caption as UnReceived, but with the button
                // disabled.
                m_ImageBtn.isEnabled = false;
                
                m_LabelBtn.text = SystemTips.GetTipsContent("SevenDay_UnReceived");
            }
            else if (rewardInfo.m_bState == FresherRewardState.ReceiveAgain)
            {
                m_LabelReward.gameObject.SetActive(false);
                m_ImageBtn.gameObject.SetActive(true);
                                
                // ReceiveAgain keeps the button clickable under its own caption.
                m_ImageBtn.isEnabled = true;

                m_LabelBtn.text = SystemTips.GetTipsContent("SevenDay_ReceiveAgain");
            }
            else if (rewardInfo.m_bState == FresherRewardState.UnReceived)
            {
                m_LabelReward.gameObject.SetActive(false);
                m_ImageBtn.gameObject.SetActive(true);
                                
                m_ImageBtn.isEnabled = true;
                
                m_LabelBtn.text = SystemTips.GetTipsContent("SevenDay_UnReceived");
            }
            else if (rewardInfo.m_bState == FresherRewardState.Received)
            {
                // Received swaps the button out for the label, so this branch never shows both at
                // once.
                m_ImageBtn.gameObject.SetActive(false);               
                m_LabelReward.gameObject.SetActive(true);
                
                m_LabelReward.text = SystemTips.GetTipsContent("SevenDay_HasGetReward");
            }
        }
    }
}
