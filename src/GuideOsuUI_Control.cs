/*
 * Runs a scripted tutorial in which 15 tip strings are shown one at a time, and m_DescripIndex is
 * the cursor that every handler reads. OnClickNext either advances the cursor or, at fixed steps,
 * hands control to the dance demo, the PlayMaker FSM or a practice round on m_MatchControl.
 * SetDescripIndex and OnClickContinue bring the dialog back afterwards. Finishing or skipping goes
 * through GuideToWorld, which releases the NPC and the music and then switches to the world scene.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Handbook;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Scene;

public class GuideOsuUI_Control : UIWnd 
{
    [SerializeField]
    private GuideOsuMatch m_MatchControl;

    [SerializeField]
    private BoxCollider m_DialogBlock;
    [SerializeField]
    private GameObject m_DialogBox;

    [SerializeField]
    private GameObject m_DialogHand;
    [SerializeField]
    private UILabel m_NpcName;
    [SerializeField]
    private UILabel m_Description;

    [SerializeField]
    private PlayMakerFSM m_Fsm;
    [SerializeField]
    private GameObject m_ClickHand;
    [SerializeField]
    private GameObject m_SlideHand;

    [SerializeField]
    private GameObject m_GuideBtnSetting;
    [SerializeField]
    private GameObject m_GuideSetting;

    /// <summary>
    /// Cursor into m_DescripList. The shown paths keep it in 0..14, and SetDescription indexes the
    /// list with it directly.
    /// </summary>
    private byte m_DescripIndex;
    /// <summary>
    /// Stays 0 before any round has started, becomes 1 at step 7 and 2 at step 10.
    /// </summary>
    private byte m_Round;
    /// <summary>
    /// Read from the window data on show and handed back in BackToWorldData on exit. It is null
    /// when ExData holds no GuideSwitchInfo.
    /// </summary>
    private GuideSwitchInfo m_SecondFlagData;
    private List<string> m_DescripList = new List<string>();

    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_guideosu;
        }
    }

    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null)
        {
            m_SecondFlagData = wndData.ExData as GuideSwitchInfo;
        }

        m_NpcName.text = SystemTips.GetTipsContent("Guide_NpcName");
        m_GuideBtnSetting.SetActive(false);
        m_GuideSetting.SetActive(false);

        GetAllGuideDescription();
        m_DescripIndex = 0;
        SetDescription();

        StartCoroutine(m_MatchControl.PlayGuideMusic());

        // Reports that the guide was watched. DONT_REQUIRE_LISTENER lets the broadcast go out even
        // when nothing is subscribed.
        Messenger<uint>.Broadcast("QuestFunction", (uint)PrideLor.Client.Data.Quest.CompleteUseFunction.UF_WatchGuideOsu, MessengerMode.DONT_REQUIRE_LISTENER);
        base.OnShowWnd(wndData);
    }

    /// <summary>
    /// Resumes the dialog at a given step. A nonzero index is used as it is. Zero means resume
    /// after the last round: step 8 after round 1 and step 11 after round 2. While m_Round is still
    /// 0, the cursor is left unchanged and the current step is simply redrawn.
    /// </summary>
    public void SetDescripIndex(byte descripIndex)
    {
        if (descripIndex == 0)
        {
            if (m_Round == 1)
            {
                m_DescripIndex = 8;
            }
            else if (m_Round == 2)
            {
                m_DescripIndex = 11;
            }
        }
        else
        {
            m_DescripIndex = descripIndex;
        }

        SetDescription();
    }

    private void GetAllGuideDescription()
    {
        m_DescripList.Clear();

        string roleName = string.Empty;
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (mainPlayer != null)
        {
            roleName = mainPlayer.RoleAttr.RoleName;
        }

        m_DescripList.Add(SystemTips.GetTipsContent("Guide_Descrip_Osu_0", string.Empty, roleName));

        for (int i = 1; i < 15; ++i)
        {
            m_DescripList.Add(SystemTips.GetTipsContent("Guide_Descrip_Osu_" + i));
        }
    }

    /// <summary>
    /// Shows the text for the current step. Steps 5, 7, 9 and 10 also send an FSM event that shows
    /// or hides the click and slide hint bubbles. An index outside 0..14 throws from the list
    /// lookup.
    /// </summary>
    private void SetDescription()
    {
        if (m_DescripIndex == 5)
        {
            m_Fsm.SendEvent("OnShowClickBubble");
        }
        else if (m_DescripIndex == 7)
        {
            m_Fsm.SendEvent("OnHideClickBubble");
        }
        else if (m_DescripIndex == 9)
        {
            m_Fsm.SendEvent("OnShowSlideBubble");
        }
        else if (m_DescripIndex == 10)
        {
            m_Fsm.SendEvent("OnHideSlideBubble");
        }

        m_DialogBox.SetActive(true);
        m_Description.text = m_DescripList[m_DescripIndex];
    }

    /// <summary>
    /// At steps 1, 6, 7, 9, 10 and 14 the Next button hands control elsewhere without moving the
    /// cursor, so the same step is still current when the dialog resumes. Any other step advances
    /// by one. For example, from 12 the cursor moves to 13 and the settings button appears; from 13
    /// it moves to 14 and the button is hidden again.
    /// </summary>
    private void OnClickNext()
    {
        if (m_DescripIndex == 1)
        {
            m_DialogBox.SetActive(false);
            m_MatchControl.NpcShowDance();
            return;
        }
        else if (m_DescripIndex == 6)
        {
            m_DialogHand.SetActive(false);
            m_Fsm.SendEvent("OnShowClickOperator");
            return;
        }
        else if (m_DescripIndex == 7)
        {
            // The round is set before StartMatch so that a later SetDescripIndex(0) resumes at
            // step 8.
            m_Round = 1;
            m_DialogBox.SetActive(false);
            m_MatchControl.StartMatch(m_Round);
            return;
        }
        else if (m_DescripIndex == 9)
        {
            m_DialogHand.SetActive(false);
            m_Fsm.SendEvent("OnShowSlideOperator");
            return;
        }
        else if (m_DescripIndex == 10)
        {
            m_Round = 2;
            m_DialogBox.SetActive(false);
            m_MatchControl.StartMatch(m_Round);
            return;
        }
        else if (m_DescripIndex == 14)
        {
            GuideToWorld();
            return;
        }

        m_DescripIndex++;
        SetDescription();

        if (m_DescripIndex == 13)
        {
            m_GuideBtnSetting.SetActive(true);
        }
        else if (m_DescripIndex == 14)
        {
            m_GuideBtnSetting.SetActive(false);
        }
    }

    private void OnClickContinue()
    {
        // The compound assignment increments the field first, so the new nonzero index is passed
        // on and used directly. The input block raised by the hand handlers is then removed.
        SetDescripIndex(m_DescripIndex += 1);
        m_DialogBlock.gameObject.SetActive(false);
    }

    /// <summary>
    /// Raises m_DialogBlock, which only OnClickContinue lowers again.
    /// </summary>
    private void OnShowClickHand()
    {
        m_ClickHand.SetActive(true);
        m_DialogHand.SetActive(true);

        m_DialogBlock.gameObject.SetActive(true);
    }

    private void OnShowSlideHand()
    {
        m_SlideHand.SetActive(true);
        m_DialogHand.SetActive(true);

        m_DialogBlock.gameObject.SetActive(true);
    }

    /// <summary>
    /// Without a main player it logs an error and stays in the guide. The NPC reference is cleared
    /// before its destroy coroutine starts, and that coroutine runs on MainCoroutine rather than on
    /// this window.
    /// </summary>
    private void GuideToWorld()
    {
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (mainPlayer == null)
        {
            Debug.LogError("GuideOsuUI_Control GuideToWorld, PlayerBase can not be null.");
            return;
        }

        if (CommonLogicData.NpcPlayer != null)
        {
            PlayerBase tempNpc = CommonLogicData.NpcPlayer;
            CommonLogicData.NpcPlayer = null;
            MainCoroutine.mainCoroutine.StartCoroutine(tempNpc.DestroyPlayer());
        }
        m_MatchControl.ReleaseMusic();

        BackToWorldData switchData = new BackToWorldData();
        switchData.m_SecondFlagToWorld = m_SecondFlagData;

        SceneSwitchMgr.TrySwitch(new WorldSceneSwitch(UIFlag.ui_world, switchData));
    }

    private void OnClickSkip()
    {
        GuideToWorld();
    }

    private void OnClickSetting()
    {
        m_GuideBtnSetting.SetActive(false);
        m_GuideSetting.SetActive(true);
        UIMgr.ShowUISync(UIFlag.ui_allgamesetting, SettingType.Guide);
    }

    /// <summary>
    /// Closing settings also advances the dialog, so from step 13 OnClickContinue moves on to step
    /// 14.
    /// </summary>
    private void OnClickHideSetting()
    {
        m_GuideSetting.SetActive(false);
        UIMgr.HideUI(UIFlag.ui_allgamesetting);
        OnClickContinue();
    }
}
