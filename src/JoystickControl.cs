/*
 * Virtual joystick that turns a touch relative to a dock point into a direction vector no longer
 * than 1, and moves a foreground knob to follow the touch within a limited radius. Press and drag
 * call SetJoystick, which reads the last touch, converts the dock to screen space with the UI
 * camera, and updates Position and the knob. Release, disable and destroy reset both. The most
 * recently woken instance is published through a static accessor, and a press also raises the
 * onMoved callbacks and tints the widgets.
 */
using UnityEngine;
using PrideLor.Client.Logic;

public class JoystickControl : MonoBehaviour
{
    public delegate void OnMoved();

    [SerializeField]
    private Camera m_CameraUI;

    public Vector2 Position
    {
        get { return mPosition; }
    }

    [SerializeField]
    private Transform m_DotDockTran;
    [SerializeField]
    private Transform m_BackgroundTran;
    [SerializeField]
    private Transform m_ForgroundTran;

    [SerializeField]
    private Color m_Press = Color.white;
    [SerializeField]
    private Color m_Release = Color.white;
    [SerializeField]
    private UIWidget[] m_Widgets;

    private Vector2 mPosition = Vector2.zero;

    public OnMoved onMoved;

    /// <summary>
    /// Overwritten by each Awake and cleared in any OnDestroy, so with two joysticks the accessor
    /// holds the newer one and becomes null when either is destroyed.
    /// </summary>
    private static JoystickControl m_Instance = null;
    public static JoystickControl Singletion
    { get { return m_Instance; } }

    void Awake()
    {
        m_Instance = this;
        if (m_Widgets == null || m_Widgets.Length == 0)
        {
            m_Widgets = GetComponentsInChildren<UIWidget>();
        }
    }

    void OnDestroy()
    {
        ResetJoystick();
        m_Instance = null;
    }


    // Use this for initialization
    void Start()
    {
        ResetJoystick();
        SetWidgetColor(m_Widgets, m_Release);
    }

    void OnDisable()
    {
        ResetJoystick();
        SetWidgetColor(m_Widgets, m_Release);
    }

    void OnDrag(Vector2 delta)
    {
        SetJoystick();
    }

    /// <summary>
    /// onMoved fires before SetJoystick, so handlers still see the previous Position, which is zero
    /// after a release or disable.
    /// </summary>
    void OnPress(bool bPressed)
    {
        if (bPressed)
        {
            if (onMoved != null)
            {
                onMoved();
            }

            SetJoystick();
            SetWidgetColor(m_Widgets, m_Press);
        }
        else
        {
            ResetJoystick();
            SetWidgetColor(m_Widgets, m_Release);
        }
    }

    public void Init(Camera cam)
    {
        m_CameraUI = cam;
    }

    private void SetWidgetColor(UIWidget[] widgets, Color color)
    {
        if (widgets != null)
        {
            UIWidget widget = null;
            for (int i = 0; i < widgets.Length; ++i)
            {
                widget = widgets[i];
                if (widget == null) continue;
                widget.color = color;
            }
        }
    }

    private void ResetJoystick()
    {
        mPosition = Vector2.zero;
        m_ForgroundTran.position = m_DotDockTran.position;
    }

    private void SetJoystick()
    {
        Vector2 lastTouch = CommonLogicData.UnityLogic.GetLastTouchPosition();
        Vector2 dot = m_CameraUI.WorldToScreenPoint(m_DotDockTran.position);
        
        ChangePosition(lastTouch, dot);
        
        FollowForground(lastTouch, dot);
    }

    /// <summary>
    /// The offset is in screen pixels, so any touch more than 1 pixel from the dock is normalized;
    /// e.g. an offset of (30, 40) has magnitude 50 and becomes (0.6, 0.8). Position therefore
    /// carries direction, not distance.
    /// </summary>
    private void ChangePosition(Vector2 lastTouch, Vector2 dot)
    {
        mPosition = lastTouch - dot;
        float magnitude = mPosition.magnitude;
        if (magnitude > 1)
        {
            mPosition = mPosition / magnitude;
        }
    }

    private void FollowForground(Vector2 lastTouch, Vector2 dot)
    {
        Vector2 direction = lastTouch;
        // For the radius, the knob's local position plus the background-minus-knob scale is taken
        // to screen space. Half its horizontal screen distance from the knob's current screen
        // position is the allowed travel from the dock.
        Vector2 lp = m_ForgroundTran.localPosition + m_BackgroundTran.localScale - m_ForgroundTran.localScale;
        Vector2 wordPos = m_ForgroundTran.parent.TransformPoint(lp);
        Vector3 tep = m_CameraUI.WorldToScreenPoint(m_ForgroundTran.position);
        Vector2 ps = m_CameraUI.WorldToScreenPoint(wordPos) - tep;
        float maxDis = ps.x / 2;
        Vector2 currentTouchPosDic = lastTouch - dot;
        float distance = currentTouchPosDic.magnitude;
        if (distance >= maxDis)
        {
            // A touch beyond the radius is pulled back along the same line onto the circle around
            // the dock; inside it, the knob goes straight to the touch.
            direction = (currentTouchPosDic) * maxDis / (distance) + dot;
        }

        direction = m_CameraUI.ScreenToWorldPoint(direction);
        Vector3 position = m_ForgroundTran.position;
        position.x = direction.x;
        position.y = direction.y;
        m_ForgroundTran.position = position;
    }

    /// <summary>
    /// 加载摇杆移动回调
    /// </summary>
    /// <param name="moved"></param>
    public void AddMoveCallBack(OnMoved moved)
    {
        onMoved += moved;
    }
    /// <summary>
    /// 去除摇杆移动回调
    /// </summary>
    /// <param name="moved"></param>
    public void CancelMoveCallBack(OnMoved moved)
    {
        onMoved -= moved;
    }
}
