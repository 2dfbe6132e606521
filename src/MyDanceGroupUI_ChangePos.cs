/*
 * Remembers which member was picked when the panel opens, and sends that member's new position to
 * the control once a position is clicked.
 */
using UnityEngine;
using PrideLor.Client.Logic.DanceGroup;

/// <summary>
/// Gives a member another position through the my-dance-group window.
/// </summary>
public class MyDanceGroupUI_ChangePos : MonoBehaviour
{
    [SerializeField]
    private MyDanceGroupUI_Control m_Control = null;
    [SerializeField]
    private UILabel m_LabelName = null;

    private uint m_nRoleId = 0;

    public void ShowChangePos(uint roleId)
    {
        m_nRoleId = roleId;
        m_LabelName.text = MyDanceGroupData.GetMemberNameById(roleId);
        gameObject.SetActive(true);
    }

    public void OnClickPos(uint newPos)
    {
        // The panel closes right after the request, without waiting for a reply.
        m_Control.RequestChangePosition(m_nRoleId, newPos);
        gameObject.SetActive(false);
    }

    private void OnClickCloseBtn()
    {
        gameObject.SetActive(false);
    }
}
