/*
 * Panel for moving friends into a group. ShowBatchChangeUI opens it for many friends and puts the
 * friend view into grouping mode, while ShowChangeUI queues a single friend and filters the call
 * options by that friend's sex. The queued IDs live in FriendCircleData, and OnDefine sends them
 * with the call chosen in the popup. Both exit paths clear the queued IDs.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Network.Friend;
using UnityEngine;

public class FriendCircle_ChangeGroups : MonoBehaviour
{
    [SerializeField]
    UILabel m_NumberLabel;
    [SerializeField]
    UILabel m_NameTips;
    [SerializeField]
    PopupShowCtrl m_PopCtrl;
    [SerializeField]
    UIImageButton m_DefineBtn;
    [SerializeField]
    FriendUI_Ctrl m_FriendCtrl;

    /// <summary>
    /// 显示批量修改
    /// </summary>
    public void ShowBatchChangeUI()
    {
        RefreshNumber();

        if (m_FriendCtrl != null)
        {
            m_FriendCtrl.IsGrouping = true;
            m_FriendCtrl.RefreshTitleLabel();
        }

        if (m_PopCtrl != null)
        {
            // Sex None leaves the popup's call list unfiltered by sex.
            m_PopCtrl.InitShowPop(Sex_Type.None);
        }
    }

    public void ShowChangeUI(FriendInfo friendInfo)
    {
        if (friendInfo != null)
        {
            UIUtils.LabelShow(m_NameTips, "FriendCircle_ChangeOne", friendInfo.m_strRoleName);          
            FriendCircleData.AddNeedChangeID(friendInfo.m_nRoleID, true);

            if (m_PopCtrl != null)
            {                
                m_PopCtrl.InitShowPop(( Sex_Type)friendInfo.m_nSex);
            }            
        }
    }

    public void RefreshNumber()
    {
       int count= FriendCircleData.ChangeFriendID.Count;
        UIUtils.LabelShow( m_NumberLabel, "FriendCircle_ChangeNumber", count.ToString());
        // The confirm button stays disabled while no friend is queued and is enabled with one or
        // more.
        if (count < 1)
        {         
            UIUtils.SetButtonEnable(m_DefineBtn, false);        
        }
        else
        {
            UIUtils.SetButtonEnable(m_DefineBtn, true);   
        }
    }


    void OnCloseChange()
    {
        FriendCircleData.ClearChangeData();
        // Unlike OnOutChange, closing also hides this panel but leaves the friend view's grouping
        // mode as it is.
        this.gameObject.SetActive(false);
    }

    void OnOutChange()
    {
        if (m_FriendCtrl != null)
        {
            m_FriendCtrl.IsGrouping = false;
            m_FriendCtrl.GroupingUI_iTween(false);
            m_FriendCtrl.RefreshTitleLabel();
        }

        FriendCircleData.ClearChangeData();
    }

    void OnDefine()
    {
        if (m_PopCtrl != null)
        {
            // The message is filled in the callback with the popup's current call and the queued
            // ID list, and is paired with the FriendGrouping reply type.
            MsgSender.SendMsg<GameMsg_C2S_FriendGrouping>((msg) =>
            {
                if (msg != null)
                {
                    msg.m_nCallTo = m_PopCtrl.CurCallID;
                    msg.m_nFriendIDList = FriendCircleData.ChangeFriendID;
                }
            },PrideLor.Client.Network.GameMsgType.MSG_S2C_FriendGrouping);
        }
    }
}
