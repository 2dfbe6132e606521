/*
 * Window controller for the red packet UI. Start instantiates the mesh prefab, stops its
 * animations and registers for the server's send-red-packet response. Each time the window is
 * shown, it activates the main panel, checks the default tab, hides the extra panels and rewinds
 * every animation to frame zero, which also records the longest clip duration. On a successful
 * send the animations play, the main panel hides, and the window closes itself after that longest
 * duration. An error response shows a tip keyed by the error name.
 */
using UnityEngine;

using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic;
using PrideLor.Client.Network;
using PrideLor.Client.Common;
using PrideLor.Client.Network.RedPacket;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Data.Tips;


public class RedPacket_Ctrl : UIWnd
{
    [SerializeField]
    private GameObject[] m_HidePanels;
    [SerializeField]
    private GameObject m_MainPanel;
    [SerializeField]
    private CreatePrefab m_Mesh;
    [SerializeField]
    private RedPacket_TabItem m_DefaultSelectTab;

    private Animation[] m_Animations;
    /// <summary>
    /// Longest clip length divided by speed across m_Animations, computed in Rewind. It is the
    /// delay before the window closes after a successful send.
    /// </summary>
    private float m_TotalTime;


    #region UIWnd
    public override PrideLor.Client.Common.UIFlag UIID
    {
        get
        {
            return UIFlag.ui_redpacket;
        }
    }
    #endregion

    private void Start()
    {
        if (m_Mesh != null)
        {
            Transform meshRoot = m_Mesh.CreateItemPrefab<Transform>();
            m_Animations = meshRoot.GetComponentsInChildren<Animation>();
            for (int index = 0; index < m_Animations.Length; ++index)
            {
                // Stopped so the mesh effect stays still until a send succeeds.
                m_Animations[index].Stop();
            }
        }
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendRedPacket, OnGetSendRedPacketRes);
    }

    public override void OnShowWnd(WndData wndData)
    {
        base.OnShowWnd(wndData);
        UIUtils.SetActive(m_MainPanel, true);
        if (m_DefaultSelectTab != null)
        {
            m_DefaultSelectTab.Checked = true;
        }
        HideObjects();
        Rewind();
    }

    private void HideObjects()
    {
        for (int index = 0; index < m_HidePanels.Length; ++index)
        {
            UIUtils.SetActive(m_HidePanels[index], false);
        }
    }

    private void OnClickToMall()
    {
        UIMgr.HideUI(PreWndID);
        UIMgr.ShowUISync(UIFlag.ui_mall, PreWndID, null, UIID);
    }

    private void OnClickClose()
    {
        UIMgr.CloseUI(this);
    }
    private void Rewind()
    {
        m_TotalTime = 0.0f;
        if (m_Animations != null)
        {
            Animation anim = null;
            AnimationState state = null;
            float animTime = 0.0f;
            for (int index = 0; index < m_Animations.Length; ++index)
            {
                anim = m_Animations[index];
                // Sampling at time zero and then disabling the state poses the mesh at its first
                // frame without leaving the clip running.
                state = anim[anim.clip.name];
                state.time = 0.0f;
                m_Animations[index].Sample();
                state.enabled = false;

                // Duration in seconds. For example, a 2-second clip at speed 0.5 gives 4, so
                // m_TotalTime becomes 4 unless a longer clip exists.
                animTime = state.length / state.speed;
                if (m_TotalTime < animTime)
                {
                    m_TotalTime = animTime;
                }
            }
        }
    }

    private void OnGetSendRedPacketRes(GameMsgBase Msg)
    {
        GameMsg_S2C_SendRedPacket resPonse = Msg as GameMsg_S2C_SendRedPacket;
        if (resPonse != null)
        {
            if (resPonse.m_Error == RedPacketError.RedPacket_Success)
            {
                Animation anim = null;
                AnimationState state = null;
                for (int index = 0; index < m_Animations.Length; ++index)
                {
                    anim = m_Animations[index];
                    state = anim[anim.clip.name];
                    state.time = 0.0f;
                    // Rewind left each state disabled at time zero. Here the time is reset again
                    // and the component enabled before playing.
                    anim.enabled = true;

                    anim.Play();
                }

                UIUtils.SetActive(m_MainPanel, false);

                // Invoke finds OnClickClose by its name, so renaming that method stops the delayed
                // close. Waiting m_TotalTime lets the longest clip finish first.
                Invoke("OnClickClose", m_TotalTime);
            }
            else
            {
                // The error enum's name doubles as the tips key.
                string tipsTxt = SystemTips.GetTipsContent(resPonse.m_Error.ToString());
                TipsBoxControl.ShowOKTipsBox(tipsTxt, null);
            }
        }
    }
}
