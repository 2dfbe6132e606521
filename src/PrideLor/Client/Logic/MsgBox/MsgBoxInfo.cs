using PrideLor.Client.Common;
using UnityEngine;

namespace PrideLor.Client.Logic.MsgBox
{
    /// <summary>
    /// One entry of the message box. With no UI flag the entry calls m_FunctionName on m_Target
    /// with m_WndData when opened.
    /// </summary>
    public class MsgBoxInfo
    {
        public MsgBoxInfoType m_Type = MsgBoxInfoType.None;
        public UIFlag m_UIFlag = UIFlag.none;
        public object m_WndData;
        public string m_strTxt = string.Empty;
        public bool m_bSingleBtn;
        public GameObject m_Target;
        public string m_FunctionName = string.Empty;
    }
}
