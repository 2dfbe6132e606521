/*
 * Fills one VIP privilege row with an index label and a wrapped description placed just right of
 * it. OnCreate records the row's starting position, the description's position and its maximum
 * line width. InitData must run after OnCreate, because it places everything relative to those
 * saved values, and it returns the description's line count to the grid.
 */
using UnityEngine;
using PrideLor.Client.Logic.VIP;

public class VIPPrivlilegeLabel : DragpanelItem
{
    [SerializeField]
    private UILabel m_PrivlilegeIndex;
    [SerializeField]
    private UIMultiLable m_PrivlilegeDesc;

    private int m_LabelWidth;

    private Vector3 m_OriginPos = Vector3.zero;
    private Vector3 m_OriginDescPos = Vector3.zero;

    public int InitData(string index, string desc, Vector3 offset)
    {
        int tmpOffset = 0;
        Vector3 indexOffset = Vector3.zero;
        Vector3 descOffset = Vector3.zero;

        if (m_PrivlilegeIndex != null)
        {
            m_PrivlilegeIndex.text = index;
            // This is the index label's scaled size; the description starts at the index's x plus
            // this width, rounded to a whole unit.
            indexOffset = Vector3.Scale(m_PrivlilegeIndex.relativeSize, m_PrivlilegeIndex.transform.localScale);
            descOffset = m_PrivlilegeIndex.transform.localPosition + indexOffset; 
            descOffset.x = Mathf.RoundToInt(descOffset.x);
        }
        if (m_PrivlilegeDesc != null)
        {
            // The description may wrap only within the width left after the index text, so a
            // longer index makes it wrap sooner.
            m_PrivlilegeDesc.MaxLineWidth = m_LabelWidth - (int)indexOffset.x;
            m_PrivlilegeDesc.Text = desc;
            m_PrivlilegeDesc.transform.localPosition = new Vector3(descOffset.x
                                                        , m_OriginDescPos.y, m_OriginDescPos.z);
            tmpOffset = m_PrivlilegeDesc.LineCount;
        }
        // Set from the saved origin each time, so offsets from earlier calls do not pile up.
        transform.localPosition = m_OriginPos + offset;

        return tmpOffset;
    }

    public override void OnCreate()
    {
        base.OnCreate();
        m_OriginPos = transform.localPosition;
        if (m_PrivlilegeDesc != null)
        {
            m_OriginDescPos = m_PrivlilegeDesc.transform.localPosition;
            m_LabelWidth = m_PrivlilegeDesc.MaxLineWidth;
        }
    }
}
