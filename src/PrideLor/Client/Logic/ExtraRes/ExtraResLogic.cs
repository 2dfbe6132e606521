using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;

namespace PrideLor.Client.Logic.ExtraRes
{
    /// <summary>
    /// The extra resource package: its version is read at login; in the world the player is asked
    /// once to download a newer one when extra downloads are open; the download runs on the platform bridge
    /// (CommonValue.ExtraResLogic), whose finish or cancel is passed on to the registered listeners
    /// with whether a newer package is still there.
    /// </summary>
    public class ExtraResLogic : InstanceBase<ExtraResLogic>
    {
        private bool m_HasChecked;
        private Callback m_OnCheckEnd;
        private Callback<bool> m_OnFinishDownload;

        public IEnumerator ParseExtraVer()
        {
            UnityEngine.Debug.Log("ExtraResLogic extra version: " + CommonValue.ExtraResLogic.GetLastestVersion());
            yield break;
        }

        public bool NeedCheckExtraRes()
        {
            return SystemSetting.IsExtraDownLoadOpened() && !m_HasChecked && CommonValue.ExtraResLogic.HasNewExtra();
        }

        public void CheckExtraRes(Callback onCheckEnd)
        {
            m_HasChecked = true;
            m_OnCheckEnd = onCheckEnd;
            TipsBoxMgr.ShowYesNoTipsBox(GetTips(), OnConfirmDownload, OnCheckEnd);
        }

        public string GetTips()
        {
            return SystemTips.GetTipsContent("UpdateResource_DownTips", string.Empty, CommonValue.ExtraResLogic.GetSize());
        }

        public void StartDownload()
        {
            CommonValue.ExtraResLogic.DownloadExtra();
        }

        public void RegistOnFinishDownload(Callback<bool> onFinish)
        {
            m_OnFinishDownload += onFinish;
        }

        public void UnRegistOnFinishDownload(Callback<bool> onFinish)
        {
            m_OnFinishDownload -= onFinish;
        }

        public IEnumerator OnFinishDownload()
        {
            IEnumerator itor = ParseExtraVer();
            while (itor.MoveNext())
            {
                yield return null;
            }
            NotifyFinishDownload();
        }

        public void OnCancelDownload(string str)
        {
            NotifyFinishDownload();
        }

        private void NotifyFinishDownload()
        {
            if (m_OnFinishDownload != null)
            {
                m_OnFinishDownload(CommonValue.ExtraResLogic.HasNewExtra());
            }
        }

        private void OnConfirmDownload()
        {
            StartDownload();
            OnCheckEnd();
        }

        private void OnCheckEnd()
        {
            if (m_OnCheckEnd != null)
            {
                m_OnCheckEnd();
            }
        }
    }
}
