/*
 * Shows one text from a configured list by index and ignores out-of-range indexes; Awake finds or
 * adds a UILabel when none is assigned.
 */
using UnityEngine;

public class SelectLabel : MonoBehaviour 
{
	public UILabel m_Target = null;
	public string[] m_LabelTexts;

	void Awake()
	{
		if (m_Target == null)
		{
			m_Target = GetComponent<UILabel>() ?? gameObject.AddComponent<UILabel>();
		}
	}

	public void SetText(int index)
	{
		if (index >= 0 && index < m_LabelTexts.Length && m_Target != null)
		{
			this.m_Target.text = m_LabelTexts[index];
		}
	}
}
