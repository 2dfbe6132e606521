/*
 * Lays out a room's menu buttons in a grid and feeds a PlayMaker FSM the positions it animates
 * when the menu slides between shown and hidden, while keeping the shared message-box and
 * photo-capture panels anchored to the menu. OnShow does the full setup: star-show and red-point
 * state, attaching the shared panels, subscribing to quest and push changes, and finally
 * OnMenuInit, which re-sorts the items and writes show and hide endpoints into FSM variables
 * cached in Awake. OnHide detaches the panels and removes the same two callbacks that OnShow adds.
 * RefreshMenuNew recomputes every red point whenever star-show, quest or push data reports a
 * change.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Common;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Logic.MiShu;

/// <summary>
/// Also runs in the editor, so OnValidate re-sorts the items while inspector values are edited.
/// </summary>
[ExecuteInEditMode()]
public class RoomMenuGrid : NetMonoBehaviour
{
    /// <summary>
    /// Placed by Sort in array order; every element must be assigned, because Sort dereferences
    /// each one.
    /// </summary>
    [SerializeField]
    UnityEngine.Transform[] m_MenuItems;
    [SerializeField]
    private Vector3 m_FirstPos = Vector3.zero;
    /// <summary>
    /// Number of slots in each column used by Sort; it is a divisor there, so it must not be zero.
    /// </summary>
    [SerializeField]
    private int m_Row = 4;
    [SerializeField]
    private float m_MarginWidth = 100;
    [SerializeField]
    private float m_MarginHeight = 100f;
    /// <summary>
    /// Distance the menu moves between shown and hidden; OnMenuInit copies it into the FSM and also
    /// converts it to local units.
    /// </summary>
    [SerializeField]
    private Vector3 m_MenuOffset = Vector3.zero;
    [SerializeField]
    private Vector3 m_CaptureOffset = Vector3.zero;
    [SerializeField]
    private Vector3 m_MsgBoxCtrlOffset = Vector3.zero;
    /// <summary>
    /// Awake reads this FSM's variables without a null check, so it must be assigned.
    /// </summary>
    [SerializeField]
    private PlayMakerFSM m_PlayMakerFsm = null;
    [SerializeField]
    private Transform m_ShareTrans = null;
    [SerializeField]
    private Transform m_MsgBox = null;
    [SerializeField]
    private GameObject m_RedPointObject;
    [SerializeField]
    private GameObject m_StarShowRedPoint;
    [SerializeField]
    private GameObject m_VitRedPoint;
    [SerializeField]
    private Glob_FlyStateControl Glob_FlyStateControl;

    [SerializeField]
    private GameObject m_SecretaryRedPoint;

    public GameObject m_MenuRoot;

    /// <summary>
    /// Looked up by name in Awake and written in OnMenuInit; the FSM reads them to drive the slide
    /// animation.
    /// </summary>
    FsmBool m_IsShow;
    FsmGameObject m_ShareFsmObj, m_MsgBoxFsmObj;
    FsmVector3 m_ShareShowFsmPos, m_ShareHideFsmPos;
    FsmVector3 m_MsgBoxShowFsmPos, m_MsgBoxHideFsmPos;
    FsmVector3 m_MenuFsmOffset;

    /// <summary>
    /// m_MenuOffset divided by this transform's scale on each axis, filled in by OnMenuInit.
    /// </summary>
    Vector3 m_MenuItemOffset = Vector3.zero;

    void Awake()
    {
        // Each name must match a variable defined in the FSM.
        m_IsShow = m_PlayMakerFsm.FsmVariables.GetFsmBool("isShow");
        m_MenuFsmOffset = m_PlayMakerFsm.FsmVariables.GetFsmVector3("MenuOffset");
        m_ShareFsmObj = m_PlayMakerFsm.FsmVariables.GetFsmGameObject("Share");
        m_ShareShowFsmPos = m_PlayMakerFsm.FsmVariables.GetFsmVector3("ShareShowPos");
        m_ShareHideFsmPos = m_PlayMakerFsm.FsmVariables.GetFsmVector3("ShareHidePos");
        m_MsgBoxFsmObj = m_PlayMakerFsm.FsmVariables.GetFsmGameObject("MsgBox");
        m_MsgBoxShowFsmPos = m_PlayMakerFsm.FsmVariables.GetFsmVector3("MsgBoxShowPos");
        m_MsgBoxHideFsmPos = m_PlayMakerFsm.FsmVariables.GetFsmVector3("MsgBoxHidePos");

        // 注册星猪小秘书新信息显示回调
        StarShowData.RegistOnChangeTips(ShowStarShowTips);
    }

    void OnDestory()
    {
        StarShowData.UnRegistOnChangeTips(ShowStarShowTips);
    }

    /// <summary>
    /// Forwards to OnDestory so the star-show callback registered in Awake is removed before the
    /// base teardown.
    /// </summary>
    protected override void OnDestroy()
    {
        OnDestory();
        base.OnDestroy();
    }

    /************************************************************************/
    /* 这个函数包括从主菜单的初始化到显示，初始化
     /************************************************************************/
    public void OnShow()
    {
        InitStarShow();

        RefreshMenuNew();

        if (m_MsgBox != null)
        {
            // Hands the shared message-box panel this menu's anchor and scale, then places it at
            // the anchor's world position plus its offset.
            MsgBoxUI_BoxCtrl.AttachMsgBox(m_MsgBox, transform.localScale);
            MsgBoxUI_BoxCtrl.BoxPanelParent.position = transform.TransformPoint(m_MsgBox.localPosition + m_MsgBoxCtrlOffset);
        }

        if (m_ShareTrans != null)
        {
            PhotoCaptureControl.AttachPhotoCapture(m_ShareTrans, transform.localScale, false
                , RoomUI_Control.roomcontrol.OnStartPhotoCallback, RoomUI_Control.roomcontrol.OnEndPhotoCallback);
                
            PhotoCaptureControl.PhotoCapturePanel.position = transform.TransformPoint(m_ShareTrans.localPosition + m_CaptureOffset);
        }

        if(Glob_FlyStateControl != null)
        {
            Glob_FlyStateControl.AttachFlyState();
        }

        QuestData.RegisterOnChangeReward(ShowSecretorRedPoint);
        //消息推送
	    PushFuncData.RegisterOnNewPush(ShowSecretorRedPoint);
        // Runs after the panels are attached, because it stores their GameObjects and positions in
        // the FSM.
        OnMenuInit();
    }

    /// <summary>
    /// Moves the already attached panels back onto their anchors without attaching them again or
    /// touching the FSM.
    /// </summary>
    public void ReInstallPos()
    {
        if (m_MsgBox != null)
        {
            MsgBoxUI_BoxCtrl.BoxPanelParent.position = transform.TransformPoint(m_MsgBox.localPosition + m_MsgBoxCtrlOffset);
        }

        if (m_ShareTrans != null)
        {
            PhotoCaptureControl.PhotoCapturePanel.position = transform.TransformPoint(m_ShareTrans.localPosition + m_CaptureOffset);
        }
    }

    public void OnHide()
    {
        MsgBoxUI_BoxCtrl.DettachMsgBox();
        PhotoCaptureControl.DettachPhotoCapture();
        QuestData.UnRegisterOnChangeReward(ShowSecretorRedPoint);
        //消息推送
	    PushFuncData.UnRegisterOnNewPush(ShowSecretorRedPoint);
    }

    // 星猪小秘书气泡处理
    private void ShowStarShowTips(bool isShowTips)
    {
        if (m_StarShowRedPoint != null)
        {
            m_StarShowRedPoint.SetActive(isShowTips); 
        }
        // The summary red point depends on HasTips, so it is recomputed here as well.
        RefreshMenuNew();
    }

    public void RefreshMenuNew()
    {
        // Each indicator below is evaluated only if its own object is assigned; the summary red
        // point lights up if any evaluated condition holds.
        bool hasNew = false;// 气泡 or 红点
        if (m_RedPointObject != null)
        {
            // Message-box and star-show news counts toward the summary only when the summary
            // object exists.
            hasNew |= (MsgBoxData.NewCountAll > 0) || (StarShowData.HasTips);//这个只在房间的星猪菜单里面有处理
        }
        if (m_VitRedPoint != null)
        {
            hasNew |= LanternData.AlertCount > 0;
            m_VitRedPoint.SetActive(LanternData.AlertCount > 0 ? true : false);
        }
        if (m_SecretaryRedPoint != null)
        {
            // Any pending reward or any kind of new push lights the secretary point.
            bool hasReward = QuestData.HasRewardCount > 0 || PushFuncData.HasNewPush || QuestData.HasNewDailyPush || QuestData.HasNewSidePush || QuestData.HasNewActivityPush;
            hasNew |= hasReward;
            UIUtils.SetActive(m_SecretaryRedPoint, hasReward);
        }

        UIUtils.SetActive(m_RedPointObject, hasNew);
    }

    // 按条件生成星猪小秘书
    private void InitStarShow()
    {
        if (m_StarShowRedPoint != null)
        {
            if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.StarShow))
            {
                // ShowStarShowTips sets this again right away, so the final visibility follows
                // StarShowData.HasTips.
                m_StarShowRedPoint.SetActive(true);
                // 星猪小秘书信息处理
                ShowStarShowTips(StarShowData.HasTips);
            }
            else
            {
                m_StarShowRedPoint.SetActive(false);
            }
        }
    }

    public void OnMenuInit()
    {
        Sort();

        m_MenuFsmOffset.Value = m_MenuOffset;

        // TransformPoint scales its input, so dividing first keeps the world distance equal to
        // m_MenuOffset; e.g. offset (200,0,0) with scale (2,2,2) gives (100,0,0). A zero scale on
        // any axis must be avoided.
        m_MenuItemOffset.x = m_MenuOffset.x / transform.localScale.x;
        m_MenuItemOffset.y = m_MenuOffset.y / transform.localScale.y;
        m_MenuItemOffset.z = m_MenuOffset.z / transform.localScale.z;

        if (m_ShareTrans != null)
        {
            m_ShareFsmObj.Value = PhotoCaptureControl.PhotoCapturePanel.gameObject;

            // Whichever state the menu is in, the panel's current spot is that state's endpoint
            // and the other endpoint lies one offset away: if shown at local x=50 with offset
            // x=100, show is x=150 and hide is x=50; if hidden, show is x=50 and hide is x=-50.
            if (m_IsShow.Value)
            {
                m_ShareHideFsmPos.Value = transform.TransformPoint(m_ShareTrans.localPosition + m_CaptureOffset);
                m_ShareShowFsmPos.Value = transform.TransformPoint(m_ShareTrans.localPosition + m_MenuItemOffset + m_CaptureOffset);
            }
            else
            {
                m_ShareShowFsmPos.Value = transform.TransformPoint(m_ShareTrans.localPosition + m_CaptureOffset);
                m_ShareHideFsmPos.Value = transform.TransformPoint(m_ShareTrans.localPosition - m_MenuItemOffset + m_CaptureOffset);
            }
        }

        if (m_MsgBox != null)
        {
            m_MsgBoxFsmObj.Value = MsgBoxUI_BoxCtrl.BoxPanelParent.gameObject;
            if (m_IsShow.Value)
            {
                m_MsgBoxHideFsmPos.Value = transform.TransformPoint(m_MsgBox.localPosition + m_MsgBoxCtrlOffset);
                m_MsgBoxShowFsmPos.Value = transform.TransformPoint(m_MsgBox.localPosition + m_MenuItemOffset + m_MsgBoxCtrlOffset);
            }
            else
            {
                m_MsgBoxShowFsmPos.Value = transform.TransformPoint(m_MsgBox.localPosition + m_MsgBoxCtrlOffset);
                m_MsgBoxHideFsmPos.Value = transform.TransformPoint(m_MsgBox.localPosition - m_MenuItemOffset + m_MsgBoxCtrlOffset);
            }
        }

    }

    void OnValidate()
    {
        Sort();
    }

    void Sort()
    {
        // Fills columns top to bottom, then starts a new column to the left. With m_Row=4, the
        // fifth active item gets slot 4: c=0, r=1, so it sits at m_FirstPos minus (m_MarginWidth,
        // 0, 0).
        for (int i = 0, realRow = 0; i < m_MenuItems.Length; i++)
        {
            int c = realRow % m_Row;
            int r = realRow / m_Row;

            m_MenuItems[i].localPosition = m_FirstPos - new UnityEngine.Vector3(r * m_MarginWidth, c * m_MarginHeight, 0);

            // An inactive item is still positioned but does not use up a slot, so the next item
            // takes the same position and no gap is left.
            if (m_MenuItems[i].gameObject.activeSelf)
            {
                ++realRow;
            }
        }
    }
    /************************************************************************/
    /* 关闭主菜单
    /************************************************************************/
    public void SendHideEvent()
    {
        // Sends OnClick only while isShow is false; the null checks cover a missing FSM or a call
        // made before Awake.
        if (m_PlayMakerFsm != null && m_IsShow != null && !m_IsShow.Value)
        {
            m_PlayMakerFsm.SendEvent("OnClick");
        }
    }

    /// <summary>
    /// Wraps RefreshMenuNew for the QuestData and PushFuncData registrations in OnShow and OnHide.
    /// </summary>
    void ShowSecretorRedPoint()
    {
        RefreshMenuNew();
    }

    /// <summary>
    /// Sets the summary red point from quest and push state only when isIn is true and hides it
    /// otherwise; unlike RefreshMenuNew it ignores message-box, star-show and lantern counts.
    /// </summary>
    void OnClickMenuBtn(bool isIn)
    {
        bool hasNew = false;
        if (isIn)
        {
            hasNew = QuestData.HasRewardCount > 0 || PushFuncData.HasNewPush || QuestData.HasNewDailyPush || QuestData.HasNewSidePush || QuestData.HasNewActivityPush;
        }
        UIUtils.SetActive(m_RedPointObject, hasNew);
    }
 }
