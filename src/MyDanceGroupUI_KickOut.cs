using UnityEngine;
using PrideLor.Client.Logic.DanceGroup;

/// <summary>
/// Asks whether to put a member out of the group, and does it through the my-dance-group window.
/// </summary>
public class MyDanceGroupUI_KickOut : MonoBehaviour
{
    [SerializeField]
    private MyDanceGroupUI_Control m_Control = null;
    [SerializeField]
    private UILabel m_LabelName = null;

    private uint m_nRoleId = 0;

    public void ShowKickOut(uint roleId)
    {
        m_nRoleId = roleId;
        m_LabelName.text = MyDanceGroupData.GetMemberNameById(roleId);
        gameObject.SetActive(true);
    }

    private void OnClickOKBtn()
    {
        m_Control.RequestKickOut(m_nRoleId);
        gameObject.SetActive(false);
    }

    private void OnClickCloseBtn()
    {
        gameObject.SetActive(false);
    }
}
