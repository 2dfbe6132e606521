/*
 * A persistent prompt box with either a yes button or yes and no buttons. It is shown through
 * static methods that forward to the instance set in Awake and cleared in OnDestroy. Every show
 * method and every click handler first calls HandleTipsCB, which drops all callbacks and hides
 * both button sets and all three text objects, so each showing starts from a blank box. The text
 * comes either from the caller or from one of three fixed objects chosen by GameExitBoxType. While
 * enabled, the box also answers the SHOW_GAME_EXIT_BOX message with the custom-text yes/no box.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
/// <summary>
/// 游戏退出操作
/// </summary>
public class GameExitControl : MonoBehaviour
{
    [SerializeField]
    GameObject m_YesBtns = null;

    /// <summary>
    /// 提示按钮对象
    /// </summary>
    [SerializeField]
    GameObject m_YesNoBtns = null;

    /// <summary>
    /// 对话文本
    /// </summary>
    [SerializeField]
    UILabel m_TipsLabel = null;
    /// <summary>
    /// 需要更新
    /// </summary>
    [SerializeField]
    private GameObject m_txtNeedUpdate = null;
    /// <summary>
    /// 需要下载
    /// </summary>
    [SerializeField]
    private GameObject m_txtNeedDownLoad = null;

    [SerializeField]
    private GameObject m_HideObject = null;

    /// <summary>
    /// Only the custom-text yes box sets m_CancelCB, and it sets it to the same callback as yes.
    /// </summary>
    public Callback m_YesCB, m_NoCB, m_CancelCB;

    static GameExitControl m_Instance = null;

    #region Init外部方法，传入回调以及弹出文本
    //1、弹出YesNo未指定文本
    public static void ShowYesNoBox(GameExitBoxType type, Callback yesCallback, Callback noCallback)
    {

        if (m_Instance != null)
        {
            m_Instance.ShowYNBox(type, yesCallback, noCallback);
        }
    }

    void ShowYNBox(GameExitBoxType type, Callback yesCallback, Callback noCallback)
    {
        HandleTipsCB();
        //显示YesNo按钮
        m_YesNoBtns.SetActive(true);
        //处理文本
        switch (type)
        {
            case GameExitBoxType.Default:
                m_TipsLabel.gameObject.SetActive(true);
                break;
            case GameExitBoxType.NetDownLoad:
                m_txtNeedDownLoad.SetActive(true);
                break;
            case GameExitBoxType.NetUpdate:
                m_txtNeedUpdate.SetActive(true);
                break;
            default:
                break;
        }

        m_YesCB = yesCallback;
        m_NoCB = noCallback;

        // m_HideObject shows or hides the whole box; Start turns it off and each click handler
        // turns it off again.
        m_HideObject.SetActive(true);
    }
    //2、弹出YesNo指定文本
    public static void ShowYesNoBox(string strTip, Callback yesCallback, Callback noCallback)
    {

        if (m_Instance != null)
        {
            m_Instance.HandleTipsCB();
            m_Instance.m_HideObject.SetActive(true);
            m_Instance.m_YesNoBtns.SetActive(true);
            m_Instance.m_YesBtns.SetActive(false);
            m_Instance.m_TipsLabel.text = strTip;
            m_Instance.m_TipsLabel.gameObject.SetActive(true);
            m_Instance.m_YesCB = yesCallback;
            m_Instance.m_NoCB = noCallback;
        }
    }

    /// <summary>
    /// 弹出Yes,指定文本
    /// </summary>
    public static void ShowYesBox(string strTip, Callback yesCallback)
    {
        if (m_Instance != null)
        {
            m_Instance.HandleTipsCB();
            m_Instance.m_HideObject.SetActive(true);
            m_Instance.m_YesBtns.SetActive(true);
            m_Instance.m_YesNoBtns.SetActive(false);
            m_Instance.m_TipsLabel.text = strTip;
            m_Instance.m_TipsLabel.gameObject.SetActive(true);
            m_Instance.m_YesCB = yesCallback;
            // In this box, cancel runs the same callback as yes.
            m_Instance.m_CancelCB = yesCallback;
        }
    }

    //弹出Yes，未指定文本
    public static void ShowYesBox(GameExitBoxType type, Callback yesCallback)
    {
        if (m_Instance != null)
        {
            m_Instance.ShowYBox(type, yesCallback);
        }
    }

    public void ShowYBox(GameExitBoxType type, Callback yesCallback)
    {
        HandleTipsCB();
        //显示Yes按钮
        m_YesBtns.SetActive(true);
        //处理文本
        switch (type)
        {
            case GameExitBoxType.Default:
                m_TipsLabel.gameObject.SetActive(true);
                break;
            case GameExitBoxType.NetDownLoad:
                m_txtNeedDownLoad.SetActive(true);
                break;
            case GameExitBoxType.NetUpdate:
                m_txtNeedUpdate.SetActive(true);
                break;
            default:
                break;
        }

        // m_NoCB stays null after HandleTipsCB, so OnNoClickEvent calls nothing for this box.
        m_YesCB = yesCallback;

        m_HideObject.SetActive(true);
    }

    #endregion
    void Awake()
    {
        m_Instance = this;
        DontDestroyOnLoad(gameObject);

        PCommonLogic.ClearUnusedView();
    }
    void Start()
    {
        GlobalFunc.SetFont(gameObject);
        m_HideObject.SetActive(false);
    }
    void OnDestroy()
    {
        m_Instance = null;
    }
    /// <summary>
    /// The subscription exists only while the object is enabled, so the message is ignored while it
    /// is inactive.
    /// </summary>
    void OnEnable()
    {
        //Event
        Messenger<string, Callback, Callback>.AddListener("SHOW_GAME_EXIT_BOX", ShowYesNoBox);
    }
    void OnDisable()
    {
        Messenger<string, Callback, Callback>.RemoveListener("SHOW_GAME_EXIT_BOX", ShowYesNoBox);
    }
    //处理Cancel Button响应
    void OnCancelClickEvent()
    {
        // The callback is read before HandleTipsCB clears it, and the box is hidden before the
        // callback runs. A callback that opens a new box therefore keeps that box open with its
        // own callbacks.
        Callback callback = m_CancelCB;
        HandleTipsCB();
        m_HideObject.SetActive(false);
        if (callback != null)
        {
            callback();
        }
    }
    ///处理ok和yes响应事件
    void OnYesClickEvent()
    {
        Callback callback = m_YesCB;
        HandleTipsCB();
        m_HideObject.SetActive(false);
        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// Behaves exactly like OnYesClickEvent.
    /// </summary>
    void OnSureClickEvent()
    {
        Callback callback = m_YesCB;
        HandleTipsCB();
        m_HideObject.SetActive(false);
        if (callback != null)
        {
            callback();
        }
    }
    /// <summary>
    /// 处理no响应事件
    /// </summary>
    void OnNoClickEvent()
    {
        Callback callback = m_NoCB;
        HandleTipsCB();
        m_HideObject.SetActive(false);
        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// 包含的多种类型，需要依依隐藏
    /// </summary>
    void HandleTipsCB()
    {
        m_YesCB = null;
        m_NoCB = null;
        m_CancelCB = null;

        // Hiding all five objects keeps a previous showing's text or buttons out of the next one,
        // for example update text left on under a custom message.
        m_YesNoBtns.SetActive(false);
        m_YesBtns.SetActive(false);
        m_TipsLabel.gameObject.SetActive(false);
        m_txtNeedUpdate.SetActive(false);
        m_txtNeedDownLoad.SetActive(false);
    }
}
