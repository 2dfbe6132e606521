/*
 * Builds one friend row in the invite grid. InitItem fills in the name, the remaining lantern
 * invite count and the fit-degree markers, then starts loading the photo. A click toggles the
 * check mark only when the invite controller given by SetOverlappedItemCtrl accepts the change;
 * without that controller, clicks do nothing. Release stops the photo coroutine and frees the
 * photo, and it runs both when the item is destroyed and when it is disabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data;

public class LanternZone_StageFriendItem : OverlappedItemBase
{
    [SerializeField]
    private UILabel m_LblName = null;
    [SerializeField]
    private UILabel m_LblStarLeftNum = null;
    [SerializeField]
    private GameObject m_GoChecked = null;

    [SerializeField]
    private Glob_UIPhoto m_Photo = null;
    [SerializeField]
    private DragablePanelItemShow m_ItemShow;
    [SerializeField]
    private GameObject m_FitDegree;       //亲密度
    [SerializeField]
    private UILabel m_FitDegreeVal;
    [SerializeField]
    private GameObject m_StarLocked;        

    private FriendInfo m_FriendInfo = null;
    private LanternZone_BaseInviteFriend m_InviteFriendCtrl = null;

    public override void InitItem(object data)
    {
        m_FriendInfo = data as FriendInfo;
        if (m_FriendInfo != null)
        {
            string friendName = null;
            uint friendID = m_FriendInfo.m_nRoleID;
            // The main player's own row uses the role name from CommonLogicData instead of a
            // friend display name.
            if (friendID == CommonLogicData.MainPlayerID)
            {
                friendName = CommonLogicData.MainPlayer.RoleAttr.RoleName;
            }
            else
            {
                friendName = FriendData.GetFriendDisplayName(m_FriendInfo);              
            }
            if (m_LblName != null)
            {
                m_LblName.text = friendName;
            }
            if (m_LblStarLeftNum != null)
            {
                // The remaining count comes from FriendStarData, computed from the friend's
                // m_LanternInviteNum.
                m_LblStarLeftNum.text = SystemTips.GetTipsContent("LanternZone_InviteStarLeftNum", 
                    new object[] { FriendStarData.GetLeftLanternNum(m_FriendInfo.m_LanternInviteNum) });
            }

            // Each init starts unchecked, which matches the base panel clearing its selection in
            // OnShow.
            UIUtils.SetActive(m_GoChecked, false);
            // The fit-degree block shows only for m_IsStar friends. A nonzero m_StarLockedDegree
            // shows the locked marker and hides the value label, so a value of 0 shows the number
            // and a value of 3 shows the lock.
            UIUtils.SetActive(m_FitDegree, m_FriendInfo.m_IsStar);
            UIUtils.LabelShow(m_FitDegreeVal, m_FriendInfo.m_FitDegree.ToString());
            UIUtils.SetActive(m_StarLocked, m_FriendInfo.m_StarLockedDegree != 0);
            UIUtils.SetActive<UILabel>(m_FitDegreeVal, m_FriendInfo.m_StarLockedDegree == 0);

            // The coroutine is started by name so that Release can stop it with the string
            // overload of StopCoroutine.
            StartCoroutine("SetPhoto");
        }
    }

    public override void RefreshItem()
    {

    }

    public override void DestroyItem()
    {
        Release();
    }

    public override void SetOverlappedItemCtrl(object obj, UISimpleGrid grid)
    {
        m_InviteFriendCtrl = obj as LanternZone_BaseInviteFriend;
    }

    /// <summary>
    /// Steps the LoadPhoto enumerator once per frame until it ends, spreading the load over frames.
    /// </summary>
    IEnumerator SetPhoto()
    {
        if (m_FriendInfo != null && m_Photo != null)
        {
            uint friendId = m_FriendInfo.m_nRoleID;
            IEnumerator itor = m_Photo.LoadPhoto(friendId, GetSexTypeById(friendId), PhotoType.Big);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }

    private Sex_Type GetSexTypeById(uint m_nFriendId)
    {
        // The main player's sex type comes from CommonLogic, and any other id's comes from
        // FriendData.
        return (m_nFriendId == CommonLogicData.MainPlayerID ? CommonLogic.GetMainPlayerSexType() :
                            FriendData.GetFrindSexType(m_nFriendId));
    }

    private void OnClick()
    {
        if (m_GoChecked != null)
        {
            // The requested state is the opposite of the current check mark, and it is applied
            // only when TryChange returns true.
            bool newState = !m_GoChecked.activeSelf;
            if (m_InviteFriendCtrl != null && m_InviteFriendCtrl.TryChange(m_FriendInfo, newState))
            {
                m_GoChecked.SetActive(newState);
            }
        }
    }

    private void Release()
    {
        base.StopCoroutine("SetPhoto");
        if (m_Photo != null)
            m_Photo.ReleasePhoto();
    }

    void OnDisable()
    {
        Release();
    }
    
}
