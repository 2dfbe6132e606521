/*
 * A list entry in a drag panel that shows label text and stores a level; a click passes this
 * GameObject to OnClickCB when one is set, and does nothing otherwise.
 */
using UnityEngine;
using PrideLor.Client.Common;

public class UIGameSettingAmuseFashionLevelItem : DragpanelItem
{
    [SerializeField]
    private UILabel m_lblItemText;

    public PrideLor.Client.Common.Callback< GameObject > OnClickCB = null;

    public int Level { get; set; }

    public string Text
    {
        set
        {
            if (m_lblItemText != null)
            {
                m_lblItemText.text = value;
            }
        }
    }

    void OnClick()
    {
        if (OnClickCB != null)
        {
            OnClickCB(gameObject);
        }
    }
}
