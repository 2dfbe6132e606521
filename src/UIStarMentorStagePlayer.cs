/*
 * One position slot in the stage room. It shows the player's portrait and name, or an empty slot
 * with an add marker, plus a caption for the position and a waiting marker. RefreshPlayer stores
 * the player and position that OnClick later uses to let the host request the friend or mentor
 * list.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.StarMentor;
using UnityEngine;

public class UIStarMentorStagePlayer : MonoBehaviour
{
    [SerializeField]
    private Glob_UIPhoto m_Photo;
    [SerializeField]
    private UILabel m_LblName;
    [SerializeField]
    private PhotoType m_PhotoType;
    [SerializeField]
    private UILabel m_LblOther;
    [SerializeField]
    private GameObject m_GoAdd;
    [SerializeField]
    private GameObject m_GoWait;

    private IStarMentorPlayer m_CurrentPlayer = null;
    private StarMentorPlayerPos m_PlayerType = StarMentorPlayerPos.Max;

    public void RefreshPlayer(IStarMentorPlayer player, StarMentorPlayerPos pos)
    {
        m_CurrentPlayer = player;
        m_PlayerType = pos;

        // Waiting applies only to the friend slot, and only while StarMentorData reports that a
        // friend is being waited for.
        bool isFriendWaitingMe = pos == StarMentorPlayerPos.Friend && StarMentorData.IsWaitingFriend;
        UIUtils.SetActive(m_GoWait, false);

        uint uPlayerID = 0;
        if (player != null)
        {
            uPlayerID = player.RoleID;
            if (m_Photo != null)
            {
                m_Photo.ReleasePhoto();
                m_Photo.LoadPhotoASync(player.RoleID, player.SexType, m_PhotoType);
            }
            UIUtils.LabelShow<object>(m_LblName, player.RoleName);
            UIUtils.SetActive(m_GoAdd, false);
        }
        else
        {
            if (m_Photo != null)
            {
                m_Photo.ReleasePhoto();
            }
            UIUtils.LabelShow(m_LblName, null);

            // The add marker is shown only to the host, and not while a friend invite is pending.
            UIUtils.SetActive(m_GoAdd, StarMentorData.IsHost && !isFriendWaitingMe);
        }

        string pos_tips = "StarMentor_StagePos_Mentor";
        if(pos != StarMentorPlayerPos.Mentor)
        {
            // A non-mentor slot is captioned "Me" when its RoleID equals the main player's ID,
            // otherwise "Friend". An empty slot compares with an ID of 0.
            pos_tips = (uPlayerID == CommonLogicData.MainPlayerID) ? "StarMentor_StagePos_Me" : "StarMentor_StagePos_Friend";
        }
        UIUtils.LabelShow(m_LblOther, SystemTips.GetTipsContent(pos_tips));

        // The wait marker was hidden at the start of this method, so only the host sees it while
        // waiting.
        UIUtils.SetActive(m_GoWait, StarMentorData.IsHost && isFriendWaitingMe);
    }

    private void OnClick()
    {
        if (StarMentorData.IsHost)
        {
            switch (m_PlayerType)
            {
                case StarMentorPlayerPos.Friend:
                    // The friend list can be requested only for an empty friend slot with no
                    // invite pending. A mentor slot requests the mentor list even when it is
                    // filled.
                    if (m_CurrentPlayer == null && !StarMentorData.IsWaitingFriend)
                    {
                        InstanceBase<StarMentorMsgSender>.Instance.GetFriendList();
                    }
                    break;
                case StarMentorPlayerPos.Mentor:
                    InstanceBase<StarMentorMsgSender>.Instance.GetMentorList();
                    break;
                default:
                    break;
            }
        }
    }
}
