/*
 * Builds one friend row of the Vit gift list and passes a click on that row to the owning
 * LanternVitControl. InitFriendItem has to run first. It looks up the friend in LanternData,
 * stores the control and user id, and uses the control's VitFriendType to choose the label text
 * and whether the gift button or the have-sent label shows. OnClickBtn later uses those stored
 * values to call the control's accept or send method for that single user.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.Lantern;

public class LanternVit_FriendItem : DragpanelItem
{
    [SerializeField]private UILabel m_LblInfo = null;
    [SerializeField]private UIButton m_BtnGift = null;
    [SerializeField]private UILabel m_LblHaveSend = null;

    private LanternVitControl m_Control = null;
    private uint m_UserId = 0;

    public void InitFriendItem(uint uid, LanternVitControl control)
    {
        LanternVitFriendInfo friendInfo = LanternData.GetFriendInfoById(uid);
        if (friendInfo != null && control != null)
        {
            m_Control = control;
            m_UserId = uid;
            string content = null;
            bool isShowSend = false;
            string friendName = friendInfo.m_UserName;
            // In accept mode the gift button always shows. In send mode it shows only while
            // m_nGiveVitNum is 0, so a friend with m_nGiveVitNum 1 gets the have-sent label
            // instead. Any other type leaves content null and hides the button.
            switch (control.VitFriendType)
            {
                case ELanternVitType.LANTERN_VIT_ACCEPT:
                    // The friend name and LanternData.m_nOnceGetVitNum fill the second and third
                    // argument slots, and the first slot gets string.Empty.
                    content = SystemTips.GetTipsContent("LanternVit_AcceptContent", new string[] { string.Empty, friendName, LanternData.m_nOnceGetVitNum.ToString() });
                    isShowSend = true;
                    break;
                case ELanternVitType.LANTERN_VIT_SEND:
                    content = SystemTips.GetTipsContent(friendName);
                    isShowSend = (friendInfo.m_nGiveVitNum == 0);
                    break;
                default:
                    break;
            }

            m_LblInfo.text = content;

            // The gift button and the have-sent label are always set to opposite states, so
            // exactly one of them is active.
            m_BtnGift.gameObject.SetActive(isShowSend);
            m_LblHaveSend.gameObject.SetActive(!isShowSend);
        }
        else
        {
            // m_Control and m_UserId are only assigned on success, so after this branch a click
            // acts on whatever an earlier call stored.
            Debug.LogError("LanternGift_FriendItem,InitFriendItem,userInfo or control can not be null");
        }
    }

    private void OnClickBtn()
    {
        if (m_Control != null)
        {
            // 0 is the initial value, so it means InitFriendItem never succeeded on this item.
            if (m_UserId > 0)
            {
                // The single id is wrapped in a list because the control's accept and send methods
                // take a list of users.
                List<uint> sendList = new List<uint>();
                sendList.Add(m_UserId);
                switch (m_Control.VitFriendType)
                {
                    case ELanternVitType.LANTERN_VIT_ACCEPT:
                        m_Control.OnAcceptVit(sendList);
                        break;
                    case ELanternVitType.LANTERN_VIT_SEND:
                        m_Control.OnSendVit(sendList);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                Debug.LogError("LanternGift_FriendItem,AcceptCrystal,m_UserId can not be 0");
            }
        }
        else
        {
            Debug.LogError("LanternGift_FriendItem,OnClickBtn,m_Control can not be null");
        }
    }
}
