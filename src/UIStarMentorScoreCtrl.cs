/*
 * Shows the result window after a star mentor dance: target and total score, a win or lose FSM
 * event, and one slot per player position. A per-second tick is registered while the window is
 * enabled. It counts down to a deadline set on show, and when the deadline passes it asks the
 * server to re-enter star mentor; the close button does the same. When the server's brief info
 * result arrives, room data is dropped and a scene switch is attempted.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.StarMentor;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.StarMentor;
using UnityEngine;

public class UIStarMentorScoreCtrl : UIWnd
{
    [SerializeField]
    private PlayMakerFSM m_FSM;
    [SerializeField]
    private string m_EventWin;
    [SerializeField]
    private string m_EventLose;

    [SerializeField]
    private UIStarMentorScorePlayer[] m_Players;
    [SerializeField]
    private UILabel m_LblTarget;
    [SerializeField]
    private UILabel m_LblScore;

    [SerializeField]
    private UILabel m_LblCountDown;
    /// <summary>
    /// Seconds from showing the window until the automatic quit.
    /// </summary>
    [SerializeField]
    private int m_CountDown = 30;
    /// <summary>
    /// Unix-time deadline for the automatic quit. 0 means none is pending. It is set in OnShowWnd
    /// and reset once it fires.
    /// </summary>
    private uint m_AutoCloseTime = 0;

    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_starmentor_score;
        }
    }

    private void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetParcloseBriefInfoResult, OnGetParcloseBriefInfoResult);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // The countdown ticks only while the window is enabled. OnDisable removes the tick.
        InstanceBase<UpdateMgr>.Instance.RegisterUpdatePerSecond(OnCountDown);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        InstanceBase<UpdateMgr>.Instance.UnRegisterUpdatePerSecond(OnCountDown);
    }

    public override void OnShowWnd(WndData wndData)
    {
        base.OnShowWnd(wndData);
        GameMsg_S2C_SMDanceResult msg = wndData != null ? wndData.ExData as GameMsg_S2C_SMDanceResult : null;
        if (msg != null)
        {
            UIUtils.LabelShow<int>(m_LblTarget, msg.m_TargetScore);
            UIUtils.LabelShow<int>(m_LblScore, msg.m_AllScore);
            if (m_FSM != null)
            {
                // Only a total strictly below the target loses. For example, 800 against a target
                // of 800 sends the win event.
                m_FSM.SendEvent(msg.m_AllScore < msg.m_TargetScore ? m_EventLose : m_EventWin);
            }

            CStarMentorDanceResult res = null;
            var dic = msg.m_Dic;
            UIStarMentorScorePlayer player = null;
            // Slot i shows position (StarMentorPlayerPos)i, so the array order must follow that
            // enum. Positions missing from the result show as empty.
            for (int i = 0, len = m_Players != null ? m_Players.Length : 0; i < len; i++)
            {
                player = m_Players[i];
                if (player == null)
                {
                    continue;
                }
                res = null;
                if(dic.ContainsKey((StarMentorPlayerPos)i))
                {
                    res = dic[(StarMentorPlayerPos)i];
                }
                if (res != null)
                {
                    player.Show(res.m_Player, res.m_Score);
                }
                else
                {
                    player.Show(null, 0);
                }
            }
        }
        // The deadline is set even when no result message came, so the window still quits on its
        // own.
        m_AutoCloseTime = GameUnixTime.Now + (uint)m_CountDown;
    }

    private void OnGetParcloseBriefInfoResult(GameMsgBase Msg)
    {
        // Both stored room states are cleared before the scene switch is attempted.
        StarMentorData.DestoryRoom();
        RoomData.DestroyRoom();
        SceneSwitchMgr.TrySwitch(new StarMentorSceneSwitch());
    }

    private void OnCountDown(uint now)
    {
        if (m_AutoCloseTime > 0)
        {
            // Remaining seconds, clamped at 0. With a deadline of 1000: at 999 it shows 1, at 1000
            // it shows 0, and at 1001 it quits. Resetting to 0 makes the quit fire once.
            UIUtils.LabelShow<uint>(m_LblCountDown, now < m_AutoCloseTime ? m_AutoCloseTime - now : 0);
            if (now > m_AutoCloseTime)
            {
                QuitScore();
                m_AutoCloseTime = 0;
            }
        }
    }

    private void QuitScore()
    {
        InstanceBase<StarMentorMsgSender>.Instance.EnterStarMentor();
    }

    private void OnClickClose(GameObject go)
    {
        // The close button does the same as the timeout.
        QuitScore();
    }

    [System.Serializable]
    public class UIStarMentorScorePlayer
    {
        [SerializeField]
        private Glob_UIPhoto m_Photo;
        [SerializeField]
        private UILabel m_LblName;
        [SerializeField]
        private PhotoType m_PhotoType;
        [SerializeField]
        private UILabel m_LblScore;
        [SerializeField]
        private GameObject m_GoEmpty;

        internal void Show(IStarMentorPlayer player, int score)
        {
            // A RoleID of 0 is treated like a missing player, so the slot shows as empty.
            if (player != null && player.RoleID > 0)
            {
                UIUtils.SetActive(m_GoEmpty, false);
                if (m_Photo != null)
                {
                    // The old photo is released before the asynchronous load of the new one, so
                    // the slot is reset first.
                    m_Photo.ReleasePhoto();
                    m_Photo.LoadPhotoASync(player.RoleID, player.SexType, m_PhotoType);
                }
                UIUtils.LabelShow<object>(m_LblName, player.RoleName);
                UIUtils.LabelShow<int>(m_LblScore, score);
            }
            else
            {
                UIUtils.SetActive(m_GoEmpty, true);
                if (m_Photo != null)
                {
                    m_Photo.ReleasePhoto();
                }
                UIUtils.LabelShow(m_LblName, null);
                UIUtils.LabelShow(m_LblScore, null);
            }
        }
    }
}
