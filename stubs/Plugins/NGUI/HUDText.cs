// Stand-in for HUDText, NGUI's add-on for text floating over a character: each Add shows a label
// with the text and colour under this object; it goes once its stay time and a one-second float
// are over. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class HUDText : MonoBehaviour
{
    private const float FloatTime = 1f;

    public UIFont font;

    private readonly List<KeyValuePair<UILabel, float>> m_Shown = new List<KeyValuePair<UILabel, float>>();

    public void Add(object obj, Color c, float stayDuration)
    {
        GameObject go = new GameObject("HUDText");
        go.transform.parent = transform;
        UILabel label = go.AddComponent<UILabel>();
        label.font = font;
        label.text = obj.ToString();
        label.color = c;
        m_Shown.Add(new KeyValuePair<UILabel, float>(label, Time.time + stayDuration + FloatTime));
    }

    private void Update()
    {
        for (int i = m_Shown.Count - 1; i >= 0; i--)
        {
            if (Time.time >= m_Shown[i].Value)
            {
                Destroy(m_Shown[i].Key.gameObject);
                m_Shown.RemoveAt(i);
            }
        }
    }
}
