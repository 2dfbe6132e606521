/*
 * Animates a label as one, two, three dots, stepping every 0.5 seconds of Time.time.
 */
using UnityEngine;
public class LoadingPointLabel : MonoBehaviour
{
    const float m_Time = 0.5f;
    [SerializeField]
    UILabel m_LabelPoint;

    float m_CurTime;
    /// <summary>
    /// m_CurTime starts at 0, so the first Update steps at once and two dots show first.
    /// </summary>
    int m_CurPoint = 1;

    void Update()
    {
        if (Time.time > m_CurTime)
        {
            m_CurTime = Time.time + m_Time;
            m_CurPoint++;
            if (m_CurPoint > 3)
                m_CurPoint = 1;
            SetLabelPoint(m_CurPoint);
        }
    }

    void SetLabelPoint(int point)
    {
        System.Text.StringBuilder str = new System.Text.StringBuilder();
        for (int i = 0; i < point; i++)
        {
            str.Append('.');
        }
        m_LabelPoint.text = str.ToString();
    }
}
