/*
 * Sets up the room's start area from the player's role and forwards each button click to a
 * RoomUI_Control request. The host gets Start, Invite and a greyed-out Join; a dancer gets Ready
 * or Cancel, depending on ready state, plus Watch; an audience member gets an enabled Join and the
 * watching marker. Fairy rooms then hide Invite, Watch, Join and the marker whatever the role.
 * ForbidBtn disables all six buttons, and SetStartArea re-enables only the Join button.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Room;

public class RoomUI_StartAreaControl : MonoBehaviour
{
    [SerializeField]
    private RoomUI_Control m_Control = null;
    [SerializeField]
    private UIImageButton m_StartBtn = null;
    [SerializeField]
    private UIImageButton m_ReadyBtn = null;
    [SerializeField]
    private UIImageButton m_CancleBtn = null;
    [SerializeField]
    private UIImageButton m_InviteBtn = null;
    [SerializeField]
    private UIImageButton m_WatchBtn = null;
    [SerializeField]
    private UIImageButton m_JoinBtn = null;
    [SerializeField]
    GameObject m_Watching = null;

    public void SetStartArea(bool ishost, RoleRoomType playerType, RoleRoomState playerState)
    {
        if (ishost)
        {
            // The host sees the invite button.
            m_StartBtn.gameObject.SetActive(true);
            m_InviteBtn.gameObject.SetActive(true);
            m_ReadyBtn.gameObject.SetActive(false);
            m_CancleBtn.gameObject.SetActive(false);
            m_WatchBtn.gameObject.SetActive(false);
            m_JoinBtn.gameObject.SetActive(true);
            // The host sees Join but cannot click it.
            m_JoinBtn.isEnabled = false;
            m_Watching.SetActive(false);
        }
        else
        {
            // 非房主看不到邀请
            m_StartBtn.gameObject.SetActive(false);
            m_InviteBtn.gameObject.SetActive(false);

            // Any role other than Dancer falls to the audience branch.
            if (playerType == RoleRoomType.Dancer)
            {
                if (playerState == RoleRoomState.Ready)
                {
                    m_ReadyBtn.gameObject.SetActive(false);
                    m_CancleBtn.gameObject.SetActive(true);
                }
                else
                {
                    m_ReadyBtn.gameObject.SetActive(true);
                    m_CancleBtn.gameObject.SetActive(false);
                }
                m_WatchBtn.gameObject.SetActive(true);
                m_JoinBtn.gameObject.SetActive(false);
                m_Watching.SetActive(false);
            }
            else
            {
                m_ReadyBtn.gameObject.SetActive(false);
                m_CancleBtn.gameObject.SetActive(false);
                m_WatchBtn.gameObject.SetActive(false);
                m_JoinBtn.gameObject.SetActive(true);
                m_JoinBtn.isEnabled = true;
                m_Watching.SetActive(true);
            }
        }

        // 房间为妖精模式时全部不显示
        if (RoomData.RoomType == CreateRoomType.Fairy)
        {
            // Applied after the role branches so it overrides them; Start, Ready and Cancel keep
            // the state set above.
            m_InviteBtn.gameObject.SetActive(false);
            m_WatchBtn.gameObject.SetActive(false);
            m_JoinBtn.gameObject.SetActive(false);
            m_Watching.SetActive(false);
        }
    }

    public void ForbidBtn()
    {
        m_StartBtn.isEnabled = false;
        m_ReadyBtn.isEnabled = false;
        m_CancleBtn.isEnabled = false;
        m_InviteBtn.isEnabled = false;
        m_WatchBtn.isEnabled = false;
        m_JoinBtn.isEnabled = false;
    }

    public void RequestCancelState()
    {
        // Lets other code withdraw ready state with the same request the cancel button sends.
        OnClickCancleBtn();
    }


    #region 按钮反馈
    // 开始按钮，只有房主有
    void OnClickStartBtn()
    {
        m_Control.RequestStartRoom();
    }

    // 准备按钮，非房主才有
    void OnClickReadyBtn()
    {
        m_Control.RequestChangeState(true);
    }

    // 取消按钮，非房主才有
    void OnClickCancleBtn()
    {
        m_Control.RequestChangeState(false);
    }

    // 邀请按钮,只有房主有权邀请
    void OnClickInviteBtn()
    {
        m_Control.RequestGetInviteList();
    }

    // 观看按钮,只有舞者才有
    void OnClickWatchBtn()
    {
        m_Control.RequestBeAudience();
    }

    // 参加按钮,只有观看者才有
    void OnClickJoinBtn()
    {
        m_Control.RequestBeDancer();
    }
    #endregion
}
