/*
 * One stage button in a list. Show stores the index, labels it, enables the button when the stage
 * is open and toggles the open and closed markers. A click asks the server for that stage's
 * detailed info.
 */
using PrideLor.Client.Logic.StarMentor;
using UnityEngine;

public class UIStarMentorStageItem : MonoBehaviour
{
    [SerializeField]
    private UIImageButton m_ImageButton;
    [SerializeField]
    private UILabel m_Label;
    [SerializeField]
    private GameObject m_GoOpen;
    [SerializeField]
    private GameObject m_GoClose;

    private int m_Index = 0;

    public void Show(int index, bool isOpen)
    {
        m_Index = index;
        UIUtils.LabelShow<int>(m_Label, index);
        UIUtils.SetButtonEnable(m_ImageButton, isOpen);
        UIUtils.SetActive(m_GoOpen, isOpen);
        UIUtils.SetActive(m_GoClose, !isOpen);
    }

    private void OnClick()
    {
        // m_Index stays 0 until Show has been called.
        InstanceBase<StarMentorMsgSender>.Instance.GetParcloseDetailedInfo(m_Index);
    }
}
