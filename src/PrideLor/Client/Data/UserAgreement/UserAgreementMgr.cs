/*
 * Keeps the user agreement text in memory: AgreementContent is null until SetContent stores a
 * string and becomes null again after ReleaseContent.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.UserAgreement
{
    public class UserAgreementMgr : StaticDataMgrBase
    {
        private string m_AgreementContent;

        public UserAgreementMgr()
        {
        }

        public string AgreementContent { get { return m_AgreementContent; } }

        public void SetContent(string strData)
        {
            m_AgreementContent = strData;
        }

        public void ReleaseContent()
        {
            m_AgreementContent = null;
        }
    }
}
