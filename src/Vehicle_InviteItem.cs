/*
 * One row in the carpool invite list: it shows a player's name and sex icon, and adds or removes
 * that player's role ID in the owning invite window when its multi-checkbox changes.
 */
using UnityEngine;
using PrideLor.Client.Network.Friend;

public class Vehicle_InviteItem : DragpanelItem
{
    [SerializeField]
	private UILabel m_LabelName;
    [SerializeField]
    private UISprite m_SpriteBoy;
    [SerializeField]
    private UISprite m_SpriteGirl;
    [SerializeField]
    private UIMultiCheckbox m_CheckBox;
    private Vehicle_InviteWnd m_Control;
    private uint m_nRoleID;

    public void SetInviteItem(FriendInfo info, Vehicle_InviteWnd control, Transform trans, int multiCount)
    {
        m_Control = control;
        m_nRoleID = info.m_nRoleID;
        m_LabelName.text = info.m_strRoleName;
        // Only the Male value counts as a boy; any other sex byte shows the girl sprite.
        bool isBoy = (info.m_nSex == (byte)PrideLor.Client.Common.Sex_Type.Male ? true : false);
        m_SpriteBoy.gameObject.SetActive(isBoy);
        m_SpriteGirl.gameObject.SetActive(!isBoy);

        // A reused row may still be checked from its last use. It is detached from its radio root
        // and unchecked at once, so it starts empty before being rebound.
        if (m_CheckBox.isChecked)
        {
            m_CheckBox.radioButtonRoot = null;
            m_CheckBox.CheckedInstantly = false;
        }

        // All rows share the list transform as their group root, with multiCount as the number of
        // rows that can be checked at once.
        m_CheckBox.radioButtonRoot = trans;
        m_CheckBox.radioMultiCount = multiCount;
    }

    private void OnCheckInvite(GameObject go)
    {
        if (m_Control != null)
        {
            m_Control.RequestInvite(m_nRoleID);
        }
    }

    private void OnCheckCancel(GameObject go)
    {
        if (m_Control != null)
        {
            m_Control.RequestCancelInvite(m_nRoleID);
        }
    }
}
