/*
 * Sets a UISprite's sprite name from a configured list by index and ignores out-of-range indexes,
 * or sets a name directly; Awake finds or adds the UISprite when none is assigned.
 */
using System.Collections.Generic;
using UnityEngine;

public class SelectSprite : MonoBehaviour
{
	public UISprite m_Target = null;
	public List<string> m_SpriteNames;
	
	void Awake()
	{
		if (m_Target == null)
		{
			m_Target = GetComponent<UISprite>() ?? gameObject.AddComponent<UISprite>();
		}
	}
	
	public void SetSprite(int index)
	{
		if (m_Target != null && index >= 0 && index < m_SpriteNames.Count)
		{
			m_Target.spriteName = m_SpriteNames[index];
		}
	}

	public void SetSprite(string name)
	{
		m_Target.spriteName = name;
	}
}
