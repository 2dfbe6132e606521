using UnityEngine;
using PrideLor.Client.Data.Tips;

/// <summary>
/// One day's tab of the record page; a click shows that day's records.
/// </summary>
public class MyDanceGroupUI_RecordPageItem : DragpanelItem
{
    [SerializeField]
    private UILabel m_LabelName = null;

    private RecordPageType m_PageType = RecordPageType.RecordPageType_Tod;
    private MyDanceGroupUI_Record m_Record = null;

    public void SetName(RecordPageType type)
    {
        m_PageType = type;
        m_LabelName.text = SystemTips.GetTipsContent("DanceGroup_RecordPage_" + (int)type);
    }

    public void SetButtonMessage(MyDanceGroupUI_Record record)
    {
        m_Record = record;
    }

    private void OnClick()
    {
        if (m_Record != null)
        {
            m_Record.ShowPage(m_PageType);
        }
    }
}
