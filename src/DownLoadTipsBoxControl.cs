/*
 * A persistent yes/no box for update or download prompts, reached through the static
 * ShowYesNoTipsBox. Start registers the live instance in s_TipsBoxControl and hides the camera
 * that draws the box, and OnDestroy clears it again. Calls made before Start or after destruction
 * therefore do nothing. Showing the box turns on the text object for its type, stores both
 * callbacks and enables the camera. Each button handler hides the camera before it runs its stored
 * callback.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using UnityEngine;

/// <summary>
/// 策划要求游戏自定义的一个提示框，大厅的资源
/// </summary>
public class DownLoadTipsBoxControl : MonoBehaviour
{
    [SerializeField]
    private GameObject m_ShowCamera = null;
    [SerializeField]
    private GameObject m_txtNeedUpdate = null;
    [SerializeField]
    private GameObject m_txtNeedDownLoad = null;

    private Callback m_YesCallback;
    private Callback m_NoCallback;
    void Start()
    {
        s_TipsBoxControl = this;
        DontDestroyOnLoad(gameObject);
        GlobalFunc.SetFont(gameObject);
        m_ShowCamera.SetActive(false);
    }
    void OnDestroy() 
    {
        s_TipsBoxControl = null;
    }

    /// <summary>
    /// 外部调用显示TipsSave
    /// </summary>
    /// <param name="dlbt"></param>
    /// <param name="yesCallback"></param>
    /// <param name="noCallback"></param>
    public static void ShowYesNoTipsBox(DownLoadTipsBoxType dlbt, Callback yesCallback, Callback noCallback)
    {
        if (s_TipsBoxControl != null)
        {
            s_TipsBoxControl.ShowYesNoBox(dlbt, yesCallback, noCallback);
        }
    }

    void ShowYesNoBox(DownLoadTipsBoxType dlbt, Callback yesCallback, Callback noCallback)
    {
        // Any type other than Update or DownLoad turns both text objects off.
        bool binitNeedUpdate = (dlbt == DownLoadTipsBoxType.Update);
        m_txtNeedUpdate.gameObject.SetActive(binitNeedUpdate);

        bool bNeedDwonLoad = (dlbt == DownLoadTipsBoxType.DownLoad);
        m_txtNeedDownLoad.gameObject.SetActive(bNeedDwonLoad);

        m_YesCallback = yesCallback;
        m_NoCallback = noCallback;

        EnableTipsBox(true);
    }
    /// <summary>
    /// 点击确认按钮
    /// </summary>
    void OnClickYes()
    {
        // The box is hidden before the callback runs, so a callback that opens the box again
        // leaves it open.
        EnableTipsBox(false);
        if (m_YesCallback != null)
        {
            m_YesCallback();
        }
    }
    /// <summary>
    /// 点击取消按钮
    /// </summary>
    void OnClickNo()
    {
        EnableTipsBox(false);
        if (m_NoCallback != null)
        {
            m_NoCallback();
        }
    }

    void EnableTipsBox(bool isEnable)
    {
        m_ShowCamera.SetActive(isEnable);
    }

    static DownLoadTipsBoxControl s_TipsBoxControl = null;
}
