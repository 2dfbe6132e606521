/*
 * Fills one reusable row of the lantern friend picker and reports its checkbox state to the shared
 * LanternPropUI_Control. SetFriendInfo must run before the row is used. It stores the control and
 * the friend ID that OnChooseFriend later passes to ChooseFriend or UnChooseFriend. It also clears
 * any check left from earlier use and sets the sex icon, name colour, level, state and couple icon
 * from one FriendInfo.
 */
using UnityEngine;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Network.Couple;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Data.Tips;

public class LanternProp_FriendItem : DragpanelItem
{
    [SerializeField] private UICheckbox m_CheckBox;
    [SerializeField] private UISprite m_BoyIcon;
    [SerializeField] private UISprite m_GirlIcon;
    [SerializeField] private UISprite m_SprCoupleIcon;
    [SerializeField] private UILabel m_FriendLev;
    [SerializeField] private UILabel m_FriendName;
    [SerializeField] private UILabel m_FriendState;

    private uint m_FriendID;
    private LanternPropUI_Control m_Control;

    public void SetFriendInfo(FriendInfo info, LanternPropUI_Control control, bool isCoupleNotFriend)
    {
        if (info == null)
        {
            Debug.Log("Set Friend Info Error: info is null");
            return;
        }

        this.m_Control = control;

        // A reused row may still be checked. The radio root is cleared while the row is unchecked
        // so the reset is not handled as a group change. It is then pointed at the control so that
        // rows under it act as one radio group.
        m_CheckBox.radioButtonRoot = null;
        if (m_CheckBox.isChecked)
        {
            m_CheckBox.isChecked = false;
        }
        m_CheckBox.radioButtonRoot = control.transform;

        bool itemIsBoy = (info.m_nSex == (byte)PrideLor.Client.Common.Sex_Type.Male ? true : false);
        m_BoyIcon.gameObject.SetActive(itemIsBoy);
        m_GirlIcon.gameObject.SetActive(!itemIsBoy);

        this.m_FriendID = info.m_nRoleID;
        this.m_FriendName.text = info.m_strRoleName;
        SetVIPColor(info.m_bIsVIP, info.m_nVIPLevel);
        string itemLv = info.m_nLev.ToString();
        // For a couple who is not a friend, the tip text fills both the state label and the level
        // label in place of a level number.
        if (isCoupleNotFriend)
        {
            itemLv = SystemTips.GetTipsContent("Lantern_CoupleNotFriend");
            m_FriendState.text = itemLv;
        }
        else
        {
            SetState(info.m_State);
        }
        this.m_FriendLev.text = "Lv " + itemLv;

        SetCoupleIcon(info.m_nRoleID);
    }
    
    private void SetVIPColor(bool bIsVIP, ushort nVIPLevel)
    {
        // Index 0 is used unless the friend is a VIP with a level above 0. For example, VIP level
        // 3 gives colour 3, while a non-VIP with level 3 still gives 0.
        ushort index = 0;
        if (bIsVIP && nVIPLevel > 0) 
        {
            index = nVIPLevel;
        }   
        m_FriendName.color = VIPData.GetVIPNameColor(index);
    }

    private void SetState(byte roleState)
    {
        // A state outside the four handled cases leaves the label empty.
        string stateStr = string.Empty;
        switch ((FriendRoomState)roleState)
        {
            case FriendRoomState.FriendRoomState_Free:
                stateStr = SystemTips.GetTipsContent("All_Free");
                break;

            case FriendRoomState.FriendRoomState_Waiting:
                stateStr = SystemTips.GetTipsContent("All_Waiting");
                break;

            case FriendRoomState.FriendRoomState_Watching:
                stateStr = SystemTips.GetTipsContent("All_Watching");
                break;

            case FriendRoomState.FriendRoomState_Dancing:
                stateStr = SystemTips.GetTipsContent("All_Gaming");
                break;
        }
        m_FriendState.text = stateStr;
    }

    private void SetCoupleIcon(uint uid)
    {
        // The icon is hidden when the player has no couple info or the couple's role ID differs
        // from this row's.
        bool bIsCouple = false;
        CoupleInfo coupleInfo = CoupleData.m_MyCoupleInfo;
        if (coupleInfo != null)
        {
            bIsCouple = (coupleInfo.m_CoupleRoleId == uid);
        }
        m_SprCoupleIcon.gameObject.SetActive(bIsCouple);
    }

    private void OnChooseFriend(bool choosed)
    {
        if (choosed)
        {
            this.m_Control.ChooseFriend(this.m_FriendID);
        }
        else
        {
            this.m_Control.UnChooseFriend(this.m_FriendID);
        }
    }
}
