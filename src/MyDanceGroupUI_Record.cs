using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network.DanceGroup;

/// <summary>
/// The group's records by day: a page for today, yesterday and the day before (a record's m_nDay
/// is its page, as RecordPageType counts them).
/// </summary>
public class MyDanceGroupUI_Record : MonoBehaviour
{
    [SerializeField]
    private MyDanceGroupUI_RecordPageItemList m_PageList = null;
    [SerializeField]
    private UILabel m_LabelRecords = null;

    private List<DanceGroupRecordInfo> m_RecordList = new List<DanceGroupRecordInfo>();
    private RecordPageType m_CurPage = RecordPageType.RecordPageType_Tod;

    public void ShowRecords(List<DanceGroupRecordInfo> recordList)
    {
        m_RecordList = recordList;
        m_PageList.InitList();
        ShowPage(m_CurPage);
    }

    public void ShowPage(RecordPageType page)
    {
        m_CurPage = page;
        List<DanceGroupRecordInfo> pageRecords = GetPageRecords(m_RecordList, page);
        string[] lines = new string[pageRecords.Count];
        for (int i = 0; i < pageRecords.Count; i++)
        {
            lines[i] = pageRecords[i].m_strContent;
        }
        m_LabelRecords.text = string.Join("\n", lines);
    }

    /// <summary>
    /// The records of one day's page, newest first.
    /// </summary>
    public static List<DanceGroupRecordInfo> GetPageRecords(List<DanceGroupRecordInfo> recordList, RecordPageType page)
    {
        List<DanceGroupRecordInfo> pageRecords = recordList.FindAll(x => x.m_nDay == (ushort)page);
        pageRecords.Sort((x, y) => y.m_nRecordTime.CompareTo(x.m_nRecordTime));
        return pageRecords;
    }
}
