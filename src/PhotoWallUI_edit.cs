/*
 * Drives the self-edit drawer of a photo wall: a panel that slides between a low and a high
 * anchor, holding a tab area that switches between a style list (PhotoWallUI_styles) and a
 * visibility-limit chooser (PhotoWallUI_limits). The owner sets Mode, SelectedLimit, SelectedStyle
 * and Styles, then calls RefreshUI_init. That call shows the drawer only in eSelf mode and wires
 * the child panels' callbacks to the OnDel_ forwarders, which relay to this class's public Del_
 * actions. Clicking either background button toggles m_bShowPanel, reports it through
 * Del_showPanel and starts an iTween slide plus an edit-button spin. OnMoveToStart and OnMoveToEnd
 * lock and unlock input around that tween.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Couple;
using UnityEngine;

internal class PhotoWallUI_edit : MonoBehaviour
{
    /// <summary>
    /// Seconds for the panel slide; the edit-button spin uses a third of it, about 0.167 s.
    /// </summary>
    private const float DURATION_MOVEPANEL = 0.5f;

    [SerializeField]
    private PhotoWallUI_limits m_comLimits;

    [SerializeField]
    private PhotoWallUI_styles m_comStyles;

    [SerializeField]
    private UICheckboxExtern m_checkLimit;

    [SerializeField]
    private UICheckboxExtern m_checkStyle;

    [SerializeField]
    private GameObject m_goEdit;

    [SerializeField]
    private Transform m_highPos;

    [SerializeField]
    private Transform m_lowPos;

    [SerializeField]
    private GameObject m_bgBtn;

    [SerializeField]
    private GameObject m_tabBgBtn;

    /// <summary>
    /// Added to the edit button's current Euler angles in ShowPanel, so opening targets z+180 and
    /// closing z-180; from z=0 that is 180 on open and back to 0 on close.
    /// </summary>
    private readonly Vector3 BEGIN_ROT = new Vector3(0f, 0f, 180f);

    private readonly Vector3 END_ROT = new Vector3(0f, 0f, -180f);

    /// <summary>
    /// True while the panel is open or moving toward open; it is flipped at the start of each
    /// toggle rather than when the tween ends, so OnMoveToEnd reads the destination state.
    /// </summary>
    private bool m_bShowPanel;

    /// <summary>
    /// Edit button's rest rotation, captured in RefreshUI_init and restored by ResetUI; it keeps
    /// its default of zero until RefreshUI_init has run in eSelf mode.
    /// </summary>
    private Vector3 Rot_EditBtn;

    public System.Action<EPhotoWallLimit> Del_chooseLimit { get; set; }
    public Action<IPhotoWallStyle> Del_chooseStyle { get; set; }
    public Action<IPhotoWallStyle> Del_unlockStyle { get; set; }
    public Action<IPhotoWallStyle> Del_tryStyle { get; set; }
    public Action<bool> Del_showPanel { get; set; }

    public EPhotoWallLimit SelectedLimit { get; set; }

    public IPhotoWallStyle SelectedStyle { get; set; }

    public List<IPhotoWallStyle> Styles { get; set; }

    public EPhotoWallMode Mode { get; set; }

    public bool IsOpen
    {
        get
        {
            return this.m_bShowPanel;
        }
    }

    private void Start()
    {
    }

    /// <summary>
    /// Each re-enable returns the drawer to closed at the low anchor, dropping any open state from
    /// before.
    /// </summary>
    private void OnEnable()
    {
        this.ResetUI();
    }

    private void OnDisable()
    {
        // Stops any running tween on this object so a disabled panel does not keep sliding.
        iTween.Stop(base.gameObject);
    }

    /// <summary>
    /// Puts the drawer in its closed, idle state: collider on, background button hidden, tab button
    /// shown and clickable, the same state OnMoveToEnd leaves after a close.
    /// </summary>
    private void ResetUI()
    {
        this.m_goEdit.GetComponent<BoxCollider>().enabled = true;
        this.m_bShowPanel = false;
        base.transform.position = this.m_lowPos.position;
        this.m_goEdit.transform.eulerAngles = this.Rot_EditBtn;
        this.m_bgBtn.gameObject.SetActive(false);
        this.m_tabBgBtn.gameObject.SetActive(true);
        this.m_tabBgBtn.gameObject.SetActive(true);
        this.m_tabBgBtn.GetComponent<UIButtonMessage>().enabled = true;
    }

    private void InitPanel_styles()
    {
        this.m_comStyles.Del_choose = new Action<IPhotoWallStyle>(this.OnDel_chooseStyle);
        this.m_comStyles.Del_try = new Action<IPhotoWallStyle>(this.OnDel_tryStyle);
        this.m_comStyles.Del_unlock = new Action<IPhotoWallStyle>(this.OnDel_unlockStyle);
    }

    private void InitPanel_limits()
    {
        this.m_comLimits.Del_chooseLimit = new Action<EPhotoWallLimit>(this.OnDel_chooseLimit);
    }

    public void RefreshUI_init()
    {
        // Only the owner's own wall (eSelf) gets the edit drawer; in any other mode both the edit
        // button and this object are hidden and no callbacks are wired.
        bool flag = this.Mode == EPhotoWallMode.eSelf;
        this.m_goEdit.gameObject.SetActive(flag);
        base.gameObject.SetActive(flag);
        if (flag)
        {
            this.m_bgBtn.gameObject.SetActive(false);
            this.Rot_EditBtn = this.m_goEdit.transform.eulerAngles;
            // Style tab is the starting tab: the style checkbox is checked and the limit checkbox
            // cleared.
            this.CheckStylePanel(true);
            this.InitPanel_styles();
            this.InitPanel_limits();
        }
    }

    public void RefreshUI_uninit()
    {
        this.m_comStyles.RefreshUI_uninit();
    }

    public void RefreshUI_edit()
    {
        this.CheckStylePanel(true);
    }

    public void RefreshUI_limits()
    {
        this.m_comLimits.Limit = this.SelectedLimit;
        this.m_comLimits.RefreshUI();
    }

    public void RefreshUI_styles()
    {
        this.m_comStyles.CurStyleUsing = this.SelectedStyle;
        this.m_comStyles.StylesData = this.Styles;
        this.m_comStyles.RefreshUI();
    }

    public void RefreshUI_style(IPhotoWallStyle style)
    {
        this.m_comStyles.RefreshUI(style);
    }

    private void ShowStyleTab(bool show)
    {
        this.m_comLimits.gameObject.SetActive(!show);
        this.m_comStyles.gameObject.SetActive(show);
    }

    /// <summary>
    /// The two checkboxes are always set opposite, so exactly one tab is marked.
    /// </summary>
    private void CheckStylePanel(bool style)
    {
        this.m_checkLimit.CheckedInstantly = !style;
        this.m_checkStyle.CheckedInstantly = style;
    }

    /// <summary>
    /// Both check messages feed ShowStyleTab, so the visible tab follows whichever box changed:
    /// checking limits shows limits, and unchecking it shows styles.
    /// </summary>
    private void OnUIMsg_checkStyles(bool isCheck)
    {
        this.ShowStyleTab(isCheck);
    }

    private void OnUIMsg_checkLimit(bool isCheck)
    {
        this.ShowStyleTab(!isCheck);
    }

    private void OnUIMsg_clickBGBtn()
    {
        this.OnUIMsg_showPanel();
    }

    private void OnUIMsg_clickTabBGBtn()
    {
        this.OnUIMsg_showPanel();
    }

    private void OnUIMsg_showPanel()
    {
        // The toggle is flipped before notifying, so Del_showPanel receives the new state, with
        // true meaning opening.
        this.m_bShowPanel = !this.m_bShowPanel;
        if (Del_showPanel != null)
        {
            this.Del_showPanel(this.m_bShowPanel);
        }
        this.ShowPanel();
    }

    /// <summary>
    /// The OnDel_ methods relay child-panel events to this class's public actions and do nothing
    /// when no listener is set.
    /// </summary>
    private void OnDel_chooseLimit(EPhotoWallLimit e)
    {
        if (Del_chooseLimit != null)
        {
            this.Del_chooseLimit(e);
        }
    }

    private void OnDel_chooseStyle(IPhotoWallStyle styleCom)
    {
        if (Del_chooseStyle != null)
        {
            this.Del_chooseStyle(styleCom);
        }
    }

    private void OnDel_tryStyle(IPhotoWallStyle styleCom)
    {
        if (Del_tryStyle != null)
        {
            this.Del_tryStyle(styleCom);
        }
    }

    private void OnDel_unlockStyle(IPhotoWallStyle styleCom)
    {
        if (Del_unlockStyle != null)
        {
            this.Del_unlockStyle(styleCom);
        }
    }

    private void ShowPanel()
    {
        // Destination and spin direction both follow the already toggled m_bShowPanel.
        var destPos = (m_bShowPanel) ? m_highPos.position : m_lowPos.position;
        var endRot = (m_bShowPanel) ? BEGIN_ROT : END_ROT;
        endRot = endRot + m_goEdit.transform.eulerAngles;
        // iTween invokes the onstart and oncomplete names on this gameObject, where OnMoveToStart
        // and OnMoveToEnd live; spring easing can overshoot the anchor before settling.
        iTween.MoveTo(gameObject, iTween.Hash(new object[]
        {
            "position", 
            destPos, 
            "onstart", 
            "OnMoveToStart", 
            "oncomplete", 
            "OnMoveToEnd", 
            "time", 
            DURATION_MOVEPANEL, 
            "easetype", 
            iTween.EaseType.spring
        }));
        iTween.RotateTo(m_goEdit, endRot, DURATION_MOVEPANEL / 3.0f);
    }

    /// <summary>
    /// Locks input for the slide: the edit collider and both buttons' message senders are disabled,
    /// so a second click cannot start a competing tween.
    /// </summary>
    private void OnMoveToStart()
    {
        this.m_goEdit.GetComponent<BoxCollider>().enabled = false;
        this.m_bgBtn.gameObject.SetActive(true);
        this.m_bgBtn.GetComponent<UIButtonMessage>().enabled = false;
        this.m_tabBgBtn.gameObject.SetActive(true);
        this.m_tabBgBtn.GetComponent<UIButtonMessage>().enabled = false;
    }

    /// <summary>
    /// An open panel leaves only the background button active for closing; a closed one restores
    /// the tab button and resets the tabs to styles. The collider is re-enabled in both cases.
    /// </summary>
    private void OnMoveToEnd()
    {
        if (this.m_bShowPanel)
        {
            this.m_bgBtn.gameObject.SetActive(true);
            this.m_bgBtn.GetComponent<UIButtonMessage>().enabled = true;
            this.m_tabBgBtn.gameObject.SetActive(false);
        }
        else
        {
            this.m_bgBtn.gameObject.SetActive(false);
            this.m_tabBgBtn.gameObject.SetActive(true);
            this.m_tabBgBtn.GetComponent<UIButtonMessage>().enabled = true;
            this.CheckStylePanel(true);
        }
        this.m_goEdit.GetComponent<BoxCollider>().enabled = true;
    }
}
