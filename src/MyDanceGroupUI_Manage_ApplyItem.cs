using UnityEngine;
using PrideLor.Client.Network.DanceGroup;

/// <summary>
/// One application to join the group: who asks, and the buttons to let in or refuse.
/// </summary>
public class MyDanceGroupUI_Manage_ApplyItem : MonoBehaviour
{
    [SerializeField]
    private UILabel m_LabelName = null;
    [SerializeField]
    private UILabel m_LabelLevel = null;

    public ApplyMemberInfo m_ApplyInfo = null;
    private MyDanceGroupUI_Control m_Control = null;

    public void SetInfo(ApplyMemberInfo applyInfo, MyDanceGroupUI_Control control)
    {
        m_ApplyInfo = applyInfo;
        m_Control = control;
        m_LabelName.text = applyInfo.m_strRoleName;
        m_LabelLevel.text = "Lv " + applyInfo.m_nLevel;
    }

    private void OnClickAllowBtn()
    {
        m_Control.RequestReplyApplication(m_ApplyInfo.m_nRoleID, true);
    }

    private void OnClickRefuseBtn()
    {
        m_Control.RequestReplyApplication(m_ApplyInfo.m_nRoleID, false);
    }
}
