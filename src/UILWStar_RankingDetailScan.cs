/*
 * Pop-up option panel for a ranking row, with buttons to view the role's info card or send a
 * friend request. OnShow sizes the background, choosing two option heights when the friend button
 * is shown and one otherwise, and keeps the role for the buttons. It then places the panel level
 * with the clicked row, kept inside the screen band between m_TL and m_BR. Each button hides the
 * panel after it runs.
 */
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network.LWStar;
using UnityEngine;

public class UILWStar_RankingDetailScan : MonoBehaviour
{
    [SerializeField]
    private Transform m_TL;
    [SerializeField]
    private Transform m_BR;
    [SerializeField]
    private Camera m_Camera;
    [SerializeField]
    private Transform m_BackgroundTran;
    [SerializeField]
    private Transform m_OptionParentTran;
    [SerializeField]
    private GameObject m_MakeFriendBtn;
    /// <summary>
    /// Background y scale for one option row; it is doubled when the make-friend option is shown.
    /// </summary>
    [SerializeField]
    private float m_BackgroundHeight;

    private LWStarRankingInfo m_RankingInfo;

    public void OnShow(Transform targetTran,LWStarRankingInfo info)
    {
        // The make-friend button shows for roles not in the friend list, and also when info is
        // null.
        bool IsShowMakeFriend = info != null ? !FriendData.IsInFriendList(info.mRoleId) : true;

        Vector3 scale = m_BackgroundTran.localScale;
        scale.y = IsShowMakeFriend ? 2 * m_BackgroundHeight : m_BackgroundHeight;
        m_BackgroundTran.localScale = scale;

        UIUtils.SetActive(m_MakeFriendBtn, IsShowMakeFriend);

        SetOptionPosition(targetTran);

        m_RankingInfo = info;

    }


    /// <summary>
    /// Measures in screen space how far a point scale.y / 2 above the row, in the row's parent
    /// space, lies from the row. Half that height is then a margin: the centre y is clamped so it
    /// stays below m_TL and above m_BR. The result goes back to world space, and only the panel's y
    /// changes.
    /// </summary>
    void SetOptionPosition(Transform targetTran)
    {
        Vector3 scale = m_BackgroundTran.localScale;

        Vector3 SCTL = m_Camera.WorldToScreenPoint(m_TL.position);
        Vector3 SCBR = m_Camera.WorldToScreenPoint(m_BR.position);

        Vector3 targetPos = targetTran.localPosition;

        targetPos.y += scale.y / 2;

        Vector3 targetWorldPos = targetTran.parent.TransformPoint(targetPos);
        targetWorldPos.z = 0;

        Vector3 selfWorldPos = targetTran.position;
        selfWorldPos.z = 0;
        Vector3 SCSelfPos = m_Camera.WorldToScreenPoint(selfWorldPos);

        Vector3 SCoptionSize = m_Camera.WorldToScreenPoint(targetWorldPos) - SCSelfPos;

        // The top bound is checked first. The bottom bound is applied only when the top one did
        // not move the position.
        if (SCSelfPos.y + SCoptionSize.y / 2 > SCTL.y)
        {
            SCSelfPos.y = SCTL.y - SCoptionSize.y / 2;
        }
        else if (SCSelfPos.y - SCoptionSize.y / 2 < SCBR.y)
        {
                SCSelfPos.y = SCBR.y + SCoptionSize.y / 2;
        }

        Vector3 WSSelfPos = m_Camera.ScreenToWorldPoint(SCSelfPos);


        Vector3 pos = m_OptionParentTran.position;
        pos.y = WSSelfPos.y;
        m_OptionParentTran.position = pos;
        // The panel is activated only after it has been placed.
        this.gameObject.SetActive(true);
    }


    void OnClickHideObject()
    {
        this.gameObject.SetActive(false);
    }

    void OnClickScanInfo()
    {
        if (m_RankingInfo != null)
        {
            MainLogic.RequestViewInfocard(m_RankingInfo.mRoleId);
        }
        this.gameObject.SetActive(false);
    }

    void OnClickMakeFriend()
    {
        if (m_RankingInfo != null)
        {
            MainLogic.RequestAddFriend(new FriendInfo
            {
                m_nRoleID = m_RankingInfo.mRoleId,
                m_strRoleName = m_RankingInfo.mRoleName,
            }, true);
        }
        this.gameObject.SetActive(false);
    }

}
