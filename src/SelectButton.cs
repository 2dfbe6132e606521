/*
 * Multi-state button in which each ButtonInfo pairs a sprite index and a label index with a target
 * object and a method name to message. SetMethodName shows an entry and enables the collider,
 * while SetDisable shows the disabled sprite with a chosen label and disables the collider.
 * InvokeCurMethod messages the entry after the current one, wrapping over every entry but the
 * last.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SelectButton : MonoBehaviour 
{
	[SerializeField]
	private SelectSprite m_Sprite = null;
	[SerializeField]
	private SelectLabel m_Label = null;
	[SerializeField]
	private BoxCollider m_Collider = null;
	[SerializeField]
	private List<ButtonInfo> m_Infos = null;
	
	[SerializeField]
	private int m_CurrentIndex = 0;

	public delegate void StateCallback(int index);
	StateCallback m_Callback = null;

	// 不可点击状态时显示的索引，在Unity中传入
	[SerializeField]
    int m_DisableIndex = 3;

	[Serializable]
	public class ButtonInfo
	{
		public int 		m_SpriteIndex = 0;
		public int		m_LableIndex = 0;
		public GameObject m_Target = null;
		public string	m_ButtonMethodName = string.Empty;

		public void SendMessage()
		{
			if (m_Target != null && !string.IsNullOrEmpty(m_ButtonMethodName))
			{
				// DontRequireReceiver means a target without that method is skipped quietly.
				m_Target.SendMessage(m_ButtonMethodName, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public void SetMethodName(int index)
	{
		// Wraps over Count-1 entries, leaving the last out of rotation: with 4 entries, index 3
		// maps to 0 and index 2 stays 2. Needs at least two entries, since Count-1 of 0 throws
		// DivideByZeroException.
		m_CurrentIndex = index % (this.m_Infos.Count-1);
		if (m_Sprite != null)
		{
			m_Sprite.SetSprite(m_Infos[m_CurrentIndex].m_SpriteIndex);
		}

		if (m_Label != null)
		{
			m_Label.SetText(m_Infos[m_CurrentIndex].m_LableIndex);
		}

		UIUtils.ColliderEnable(m_Collider, true);
	}

	public void SetDisable(int index)
	{
		UIUtils.ColliderEnable(m_Collider, false);

		// 不可点击状态显示的是最后
		if (m_Sprite != null)
		{
			// The sprite comes from entry m_DisableIndex but the label from entry index, so the
			// disabled look still names the current state; index is not wrapped and must be a
			// valid position.
			m_Sprite.SetSprite(m_Infos[m_DisableIndex].m_SpriteIndex);
		}
		
		if (m_Label != null)
		{
			m_Label.SetText(m_Infos[index].m_LableIndex);
		}
	}

	public void SetNextState()
	{
		m_CurrentIndex += 1;
		// Wraps over all entries, unlike SetMethodName and InvokeCurMethod.
		m_CurrentIndex = m_CurrentIndex % m_Infos.Count;
	}

	/// <summary>
	/// With 4 entries, current 2 gives (2+1)%3=0 and current 0 gives 1, so the calls cycle 0, 1, 2,
	/// 0.
	/// </summary>
	void InvokeCurMethod() {
		// 多1，为了实现循环切换功能
		Int32 doingIndex = m_CurrentIndex + 1;
		// -1则是为了实现最后一张变第一张功能
		doingIndex = doingIndex % (m_Infos.Count - 1);
		if (m_Infos[doingIndex] != null)
		{
			m_Infos[doingIndex].SendMessage();
		}
	}
}
