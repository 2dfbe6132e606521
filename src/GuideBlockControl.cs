/*
 * Dims everything outside a screen rectangle by sizing four block transforms (top, bottom, left,
 * right) under m_BlockRoot. These are seen through a camera of their own that is active only while
 * a frame is shown. One instance, kept across scene loads, is reached through the static field set
 * in Awake, so ShowBlock and HideBlock need it alive. Start records each block's local position
 * and scale. ToHide restores them, while ToShow, at the end of the frame, stretches them from
 * those originals to leave the rectangle open.
 */
using System.Collections;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Guide;

public class GuideBlockControl : MonoBehaviour
{
    /// <summary>
    /// Set by the last Awake and cleared in OnDestroy.
    /// </summary>
    private static GuideBlockControl s_GuideBlock = null;
    /// <summary>
    /// Original block transforms, captured in Start; until Start runs they hold these defaults,
    /// which ToHide would apply.
    /// </summary>
    private Vector3 m_OriBlockPos_T = Vector3.zero;
    private Vector3 m_OriBlockScale_T = Vector3.one;
    private Vector3 m_OriBlockPos_B = Vector3.zero;
    private Vector3 m_OriBlockScale_B = Vector3.one;
    private Vector3 m_OriBlockPos_L = Vector3.zero;
    private Vector3 m_OriBlockScale_L = Vector3.one;
    private Vector3 m_OriBlockPos_R = Vector3.zero;
    private Vector3 m_OriBlockScale_R = Vector3.one;

    [SerializeField]
    private Camera m_MainCamera = null;

    [SerializeField]
    private Transform m_BlockRoot = null;

    [SerializeField]
    private Transform m_BlockTop = null;
    [SerializeField]
    private Transform m_BlockButtom = null;
    [SerializeField]
    private Transform m_BlockLeft = null;
    [SerializeField]
    private Transform m_BlockRight = null;

    [SerializeField]
    private UIButtonMessage m_MessageTop = null;
    [SerializeField]
    private UIButtonMessage m_MessageButtom = null;
    [SerializeField]
    private UIButtonMessage m_MessageLeft = null;
    [SerializeField]
    private UIButtonMessage m_MessageRight = null;

    void Awake()
    {
        s_GuideBlock = this;
        DontDestroyOnLoad(gameObject);

        m_MainCamera.gameObject.SetActive(false);
    }

    void Start()
    {
        m_OriBlockPos_T = m_BlockTop.localPosition;
        m_OriBlockScale_T = m_BlockTop.localScale;

        m_OriBlockPos_B = m_BlockButtom.localPosition;
        m_OriBlockScale_B = m_BlockButtom.localScale;

        m_OriBlockPos_L = m_BlockLeft.localPosition;
        m_OriBlockScale_L = m_BlockLeft.localScale;

        m_OriBlockPos_R = m_BlockRight.localPosition;
        m_OriBlockScale_R = m_BlockRight.localScale;
    }

    void OnDestroy()
    {
        s_GuideBlock = null;
    }

    public static void ShowBlock(Vector3 screenTL, Vector3 screenBR, bool isFullScreenHide)
    {
        s_GuideBlock.ToShow(screenTL, screenBR, isFullScreenHide);
    }

    public static void HideBlock()
    {
        s_GuideBlock.ToHide();
    }

    void ToShow(Vector3 screenTL, Vector3 screenBR, bool isFullScreenHide)
    {
        m_MainCamera.gameObject.SetActive(true);
        // The block resize is deferred to the end of the current frame, after the camera switched
        // on above is active.
        StartCoroutine( ToWait(screenTL, screenBR) );
        SetMessageScripteActive(isFullScreenHide);
    }

    IEnumerator ToWait(Vector3 screenTL, Vector3 screenBR)
    {
        yield return new WaitForEndOfFrame();

        Vector3 localTL = m_BlockRoot.InverseTransformPoint(m_MainCamera.ScreenToWorldPoint(screenTL));
        Vector3 localBR = m_BlockRoot.InverseTransformPoint(m_MainCamera.ScreenToWorldPoint(screenBR));
        localTL.z = 0f;
        localBR.z = 0f;
        // Example with corners at local (-100, 50) and (100, -50): top height 720 - 50 + 1 = 671,
        // bottom height 720 - 50 + 1 = 671, left width 1200 - 100 + 1 = 1101 and right width 1200
        // - 100 + 1 = 1101. Both side blocks are 100 high, centred at y 0. The 720 and 1200
        // figures are in m_BlockRoot local units.
        Vector3 showCenter = (localTL + localBR) / 2f;

        //top
        m_BlockTop.localPosition = m_OriBlockPos_T;
        m_BlockTop.localScale = new Vector3( m_OriBlockScale_T.x, 720f - localTL.y + 1f, m_OriBlockScale_T.z );

        //buttom
        m_BlockButtom.localPosition = m_OriBlockPos_B;
        m_BlockButtom.localScale = new Vector3(m_OriBlockScale_B.x, 720f + localBR.y + 1f, m_OriBlockScale_B.z);

        //left
        m_BlockLeft.localPosition = new Vector3(m_OriBlockPos_L.x, showCenter.y, m_OriBlockPos_L.z);
        m_BlockLeft.localScale = new Vector3(1200f + localTL.x + 1f, localTL.y - localBR.y, m_OriBlockScale_L.z);

        //right
        m_BlockRight.localPosition = new Vector3(m_OriBlockPos_R.x, showCenter.y, m_OriBlockPos_R.z);
        m_BlockRight.localScale = new Vector3(1200f - localBR.x + 1f, localTL.y - localBR.y, m_OriBlockScale_R.z);
    }

    /// <summary>
    /// Stops no coroutine; a ToWait still waiting from a recent ToShow applies its sizes after this
    /// restore.
    /// </summary>
    void ToHide()
    {
        m_BlockTop.localPosition = m_OriBlockPos_T;
        m_BlockTop.localScale = m_OriBlockScale_T;

        m_BlockButtom.localPosition = m_OriBlockPos_B;
        m_BlockButtom.localScale = m_OriBlockScale_B;

        m_BlockLeft.localPosition = m_OriBlockPos_L;
        m_BlockLeft.localScale = m_OriBlockScale_L;

        m_BlockRight.localPosition = m_OriBlockPos_R;
        m_BlockRight.localScale = m_OriBlockScale_R;

        m_MainCamera.gameObject.SetActive(false);
    }

    void OnClickHideGuide()
    {
        HideBlock();

        // The broadcast only fires while the guide is at TheGuideEnds with m_GuideStepComplete
        // false; otherwise a click just hides the frame.
        if ( !NewGuideData.m_GuideStepComplete && NewGuideData.m_NewGuideStep == NewGuideStep.TheGuideEnds )
            PrideLor.Client.Common.Messengers.Messenger.Broadcast("NewGudie_FullScreenClickEvent");
    }

    /// <summary>
    /// The four button messages follow the isFullScreenHide flag of the latest ShowBlock; ToHide
    /// leaves them as they are.
    /// </summary>
    void SetMessageScripteActive(bool isActive)
    {
        UIUtils.SetEnable(m_MessageTop, isActive);
        UIUtils.SetEnable(m_MessageButtom, isActive);
        UIUtils.SetEnable(m_MessageLeft, isActive);
        UIUtils.SetEnable(m_MessageRight, isActive);
    }
}
