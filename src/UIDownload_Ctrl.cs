/*
 * Controls the download tab of the settings window, showing either a download button or a label
 * depending on whether new extra resources exist. It listens for the download-finished
 * notification only while enabled. A confirmed click disables the button and starts the download.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.ExtraRes;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Data.Tips;

public class UIDownload_Ctrl : MonoBehaviour
{
    [SerializeField]
    private UIImageButton m_BtnDownLoad;
    [SerializeField]
    private UILabel m_DownLoadLabel;

    private void OnEnable()
    {
        ExtraResLogic.Instance.RegistOnFinishDownload(ShowExtraDownload);
    }

    private void OnDisable()
    {
        ExtraResLogic.Instance.UnRegistOnFinishDownload(ShowExtraDownload);
    }

    public void ShowDownload(bool isShow)
    {
        // Activating the object first runs OnEnable, which registers the finish-download callback
        // before the button state is refreshed.
        gameObject.SetActive(isShow);

        if (SystemSetting.IsExtraDownLoadOpened())
        {
            ShowExtraDownload(CommonValue.ExtraResLogic.HasNewExtra());
        }
        else
        {
            ShowExtraDownload(false);
        }
    }

    /// <summary>
    /// The button and the label never show together: true shows and enables the button and hides
    /// the label, and false does the opposite.
    /// </summary>
    private void ShowExtraDownload(bool hasNewExtra)
    {
        if (m_BtnDownLoad != null)
        {
            m_BtnDownLoad.gameObject.SetActive(hasNewExtra);
            m_BtnDownLoad.isEnabled = hasNewExtra;
        }
        m_DownLoadLabel.gameObject.SetActive(!hasNewExtra);
    }

    private void OnClickDownloadBtn()
    {
        if (CommonValue.ExtraResLogic.HasNewExtra())
        {
            TipsBoxMgr.ShowYesNoTipsBox(ExtraResLogic.Instance.GetTips(), OnConfirmDownload, null);
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("UpdateResource_ExtraTips"), null);
            ShowExtraDownload(false);
        }
    }

    private void OnConfirmDownload()
    {
        if (m_BtnDownLoad != null)
        {
            // The button is disabled before the download starts and is turned back on only through
            // ShowExtraDownload.
            m_BtnDownLoad.isEnabled = false;
        }
        ExtraResLogic.Instance.StartDownload();
    }
}
