/*
 * Help panel: InitLanternNews copies the help title and body from LanternData into labels and
 * scrolls the panel back to its start; the close button just deactivates it.
 */
using PrideLor.Client.Logic.Lantern;
using UnityEngine;

/// <summary>
/// 功能说明：
/// 摩法星愿说明界面
/// </summary>
public class LanternNews : MonoBehaviour
{
    [SerializeField]
    private UIDraggablePanel m_DragPanel;

    [SerializeField]
    private UILabel m_LabelNewsTitle;

    [SerializeField]
    private UILabel m_LabelNewsContent;

    public void InitLanternNews()
    {
        m_LabelNewsTitle.text = LanternData.m_strHelpTitle;
        m_LabelNewsContent.text = LanternData.m_strHelpContent;
        m_DragPanel.ResetPosition();
    }

    private void OnClickCloseBtn()
    {
        gameObject.SetActive(false);
    }
}
