/*
 * Confirmation window for sending a friend request. OnShowWnd stores the FriendUIApplyData, shows
 * the target's name coloured by VIP level and sets up PopupShowCtrl with the target's sex. Submit
 * sends the application with the popup's current call-to ID and the data's message-box flag, hides
 * the window and notifies guide quests.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Friend;
using UnityEngine;


public class FriendUI_ApplyCtrl : UIWnd // 好友申请UI
{
    [SerializeField]
    UILabel targetName;
    [SerializeField]
    UILabel targetRel;
    [SerializeField]
    private Transform m_NewGuideAddFriendDock;
    [SerializeField]
    private PopupShowCtrl m_PopCtrl;

    private FriendUIApplyData m_ApplyData;
    public override UIFlag UIID
    {
        get { return UIFlag.ui_friend_apply; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null)
        {
            if (wndData.ExData != null)
            {
                m_ApplyData = (FriendUIApplyData)wndData.ExData;
                targetName.text = m_ApplyData.m_strRoleName;
                ushort nVipLv = 0;
                if (m_ApplyData.m_bIsVIP&&m_ApplyData.m_nVIPLevel > 0)
                {
                    nVipLv = m_ApplyData.m_nVIPLevel;
                }
                targetName.color = VIPData.GetVIPNameColor(nVipLv);
                if (m_PopCtrl != null)
                {
                    Sex_Type sex = Sex_Type.None;
                    if (null != m_ApplyData)
                        sex = (Sex_Type)m_ApplyData.m_bSex;
                    m_PopCtrl.InitShowPop(sex);
                }
            }
        }
        base.OnShowWnd(wndData);
    }
    
    public override void OnHideWnd()
    {
        base.OnHideWnd();
    }

    private void OnClickCancel()
    {
        UIMgr.HideUI(UIID);
    }
    private void OnClickSubmit()
    {
        // OnShowWnd must have received data first, since m_ApplyData is read here without a check.
        NetworkMgr.SendMsg(new GameMsg_C2S_FriendApplication()
        {
           m_nRoleID = m_ApplyData.m_nRoleId,
           m_callTo = m_PopCtrl.CurCallID,
           m_bInsertMsgBox =  m_ApplyData.m_bInsertMsgBox,
        });
        UIMgr.HideUI(UIID);

        // Raises QuestFunction with ApplyForFriend so a guide quest can advance; the mode lets the
        // broadcast go out when no listener is registered.
        Messenger<uint>.Broadcast(NetMessage.QuestFunction, (uint)GuideQuestTriggerEnum.ApplyForFriend, MessengerMode.DONT_REQUIRE_LISTENER);
   }

    /// <summary>
    /// True only when the stored sex byte equals Male. The pair properties below combine it with
    /// the main player's IsBoy; for example, a male player and a female target give IsBoy2Girl.
    /// </summary>
    public bool FriendIsBoy{
      get{
        return m_ApplyData.m_bSex==(byte)Sex_Type.Male? true:false;
      }
    }
    public bool IsBothBoy{
      get{
        return (CommonLogicData.MainPlayer.RoleAttr.IsBoy)&&(FriendIsBoy);
      }
    }
    public bool IsBothGirl{
      get{
        return (!CommonLogicData.MainPlayer.RoleAttr.IsBoy)&&(!FriendIsBoy);
      }
    }
    public bool IsBoy2Girl{
      get{
        return (CommonLogicData.MainPlayer.RoleAttr.IsBoy)&&(!FriendIsBoy);
      }
    }
    public bool IsGirl2Boy{
      get{
        return (!CommonLogicData.MainPlayer.RoleAttr.IsBoy)&&(FriendIsBoy);
      }
    }
}
