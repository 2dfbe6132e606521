/*
 * Cell of a scrolling list that shows agreement text. It sets the game font on wake, ties its drag
 * contents to the list's panel on creation, and sets its label when shown.
 */
using System.Collections.Generic;
using PrideLor.Client.Data.Tips;
using UnityEngine;

public class UserAgreementItem : MonoBehaviour
{
    [SerializeField]
    UIDragPanelContents m_DragContent;
    [SerializeField]
    UILabel m_Content;
    string m_AgreementText;

    void Awake()
    {
        GlobalFunc.SetFont(this.gameObject);
    }

    void SetLabelString(string str)
    {
        if (m_Content != null)
            m_Content.text = str;
    }
    void OnCellCreate(List<object> attachData)
    {
        // The list must pass the draggable panel at index 1 of the attach data; any other type
        // there makes the cast throw.
        UIDraggablePanel dragPanel = (UIDraggablePanel)attachData[1];
        m_DragContent.draggablePanel = dragPanel;
    }
    void OnCellShow(object refreshData)
    {
        string str = (string)refreshData;
        // A null refresh value leaves the label unchanged.
        if (str != null && m_AgreementText != str)
        {
            SetLabelString(str);
        }
    }
}
