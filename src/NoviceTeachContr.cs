/*
 * Drives a novice tutorial window that steps through a configured list of guide tips and lets the
 * player pick one of several appearance styles. Each step comes from ShowNewGuideArrow, which runs
 * once when the window opens, again whenever the "NewGuide_ShowGuideArrow" message arrives, and
 * again when the player confirms a style choice. A step either broadcasts a guide dialog or, for
 * the tip equal to m_SelectStyleGuide, reveals the style picker and previews the default style.
 * After the last tip the chosen style is sent to the server and the guide state is reported as
 * finished.
 */
using System;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Tips;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;

public class NoviceTeachContr : UIWnd
{
    [SerializeField]
    private GameObject m_Content = null;
    [SerializeField]
    private UILabel[] m_StyleLabels = null;
    /// <summary>
    /// Style buttons; Awake gives each one its array index as the style number passed to
    /// OnSelectStyle.
    /// </summary>
    [SerializeField]
    private OnClickInt[] m_OnClickInt = null;

    [SerializeField]
    private string[] m_GuideTips = null;
    [SerializeField]
    private string[] m_GuideImages = null;
    [SerializeField]
    private string m_SelectStyleGuide = null;
    [SerializeField]
    private GameObject m_ConfirmButton = null;
    [SerializeField]
    private int m_DefaultStyle = 0;

    /// <summary>
    /// Style last picked; it starts at 0 and is set only by OnSelectStyle, so it is what
    /// FinishNoviceTeach sends.
    /// </summary>
    private int m_SelectStyle = 0;
    /// <summary>
    /// Position in m_GuideTips of the next step to show; it only increases.
    /// </summary>
    private int m_GuideIndex = 0;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_noviceteaching; }
    }

    protected override void Awake()
    {
        base.Awake();

        if (m_OnClickInt != null)
        {
            OnClickInt click = null;
            for (int i = 0; i < m_OnClickInt.Length; ++i)
            {
                click = m_OnClickInt[i];
                if (click == null)
                {
                    continue;
                }
                click.m_OnClick = OnSelectStyle;
                // The button's index becomes its style id, e.g. the third button selects style 2.
                click.Param = i;
            }
        }

        if (m_ConfirmButton != null)
        {
            UIEventListener.Get(m_ConfirmButton).onClick += OnClickConfirm;
        }
        
        // The style picker stays hidden until the guide reaches the style-selection tip.
        ShowContent(false);
    }

    public override void OnShowWnd(WndData wndData)
    {
        {
            // Subscribed here and removed in OnHideWnd, so guide messages advance this window only
            // while it is shown.
            Messenger.AddListener("NewGuide_ShowGuideArrow", ShowNewGuideArrow);

            PlayerBase player = CommonLogicData.MainPlayer;

            if (player != null)
            {
                // Hides the main player while the tutorial previews styles; NoviceTeachScene sets
                // this back when it is destroyed.
                player.IsToShow = false;
                if (player.RoleAttr.IsBoy)
                {
                    SetStyleLabels(SystemTips.GetTipsContent("NoviceTeach_StyleBoy_1"),
                        SystemTips.GetTipsContent("NoviceTeach_StyleBoy_2"),
                        SystemTips.GetTipsContent("NoviceTeach_StyleBoy_3"));
                }
                else
                {
                    SetStyleLabels(SystemTips.GetTipsContent("NoviceTeach_StyleGirl_1"),
                       SystemTips.GetTipsContent("NoviceTeach_StyleGirl_2"),
                       SystemTips.GetTipsContent("NoviceTeach_StyleGirl_3"));
                }
            }

            // Runs the first guide step right away.
            ShowNewGuideArrow();
            
            // Confirm stays hidden until a style is selected.
            UIUtils.SetActive(m_ConfirmButton, false);

            PrideLor.Client.Logic.MediaPlayer.MediaPlayerMgr.AttachMedia(null);
        }

        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        base.OnHideWnd();
        Messenger.RemoveListener("NewGuide_ShowGuideArrow", ShowNewGuideArrow);
    }

    private void FinishNoviceTeach()
    {
        // Sent before the null check, so the style goes out even without a main player; only the
        // guide state report depends on the player.
        NoviceTeachMsgSender.SendSelectFaceMsg(NoviceTeachData.GetStyleId(m_SelectStyle));

        PlayerBase player = CommonLogicData.MainPlayer;
        if (player == null)
        {
            Debug.LogError("NoviceTeachContr.SwitchToGuide PlayerBase can not be null.");
            return;
        }

        NewGudieLogic.SendGuideState(1, 2); 
    }

    #region GuideLogic

    private string GetGuideImage(int index)
    {
        // Falls back to a fixed image name when the array is missing or shorter than the tip list.
        return m_GuideImages != null && index < m_GuideImages.Length ? m_GuideImages[index] : "yd_npc_4";
    }


    private void ShowNewGuideArrow()
    {
        if (m_GuideTips != null && m_GuideIndex < m_GuideTips.Length)
        {
            string tipStr = m_GuideTips[m_GuideIndex];
            // With two plain tips followed by the selection tip, the first two calls show dialogs
            // and the third opens the picker; a fourth call finishes.
            if (tipStr.Equals(m_SelectStyleGuide))
            {
                NewGudieLogic.SendGuideState(1, 1);
                ShowContent(true);

                // Preview and confirm button appear at once with m_DefaultStyle, so the player can
                // confirm without clicking a style.
                OnSelectStyle(m_DefaultStyle);
            }
            else
            {
                ShowGuideDialog(GetGuideImage(m_GuideIndex), tipStr);
                ShowContent(false);
            }
            // Advanced after either branch, so the next call moves to the following tip.
            m_GuideIndex++;
        }
        else
        {
            FinishNoviceTeach();
        }
    }

    #endregion

    #region UIModule

    private void ShowContent(bool isShow)
    {
        if (m_Content != null)
        {
            m_Content.SetActive(isShow);
        }
    }

    private void SetStyleLabels(params string[] styles)
    {
        if (m_StyleLabels != null)
        {
            UILabel label = null;
            string value = null;

            for (int i = 0; i < m_StyleLabels.Length; ++i)
            {
                label = m_StyleLabels[i];
                if (label == null)
                {
                    continue;
                }
                // Labels beyond the supplied strings are cleared, e.g. four labels with three
                // styles leave the fourth label empty.
                if (styles != null && i < styles.Length)
                {
                    value = styles[i];
                }
                else
                {
                    value = null;
                }
                label.text = value;
            }
        }
    }

    private void ShowGuideDialog(string image, string str)
    {
        Messenger<string, string>.Broadcast("NewGuide_ShowGuideDialog", image, SystemTips.GetTipsContent(str));
    }

    #endregion

    #region Callback

    private void OnClickConfirm(GameObject go)
    {
        // Confirming the box calls ShowNewGuideArrow, moving the guide past the selection step.
        TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("NoviceTeach_Confirm"), ShowNewGuideArrow, null);
    }

    private void OnSelectStyle(int style)
    {
        m_SelectStyle = style;

        // Updates the preview model in the scene to the chosen style.
        NoviceTeachData.ShowPlayer(style);

        UIUtils.SetActive(m_ConfirmButton, true);
    }

    #endregion
}
