/*
 * Animates one named colour property of a material by running a set of per-channel float tweens.
 * Play restarts each item from its start value and writes the initial colour. Update then advances
 * all items and writes the combined colour every frame until none is still playing.
 * CheckHasSameLogic logs an error when two items target the same channel.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Moves one float from m_nFrom to m_nTo at a constant speed over m_nTime seconds, then clamps at
/// m_nTo and stops.
/// </summary>
[System.Serializable()]
public class TweenMaterialColorItem
{
	[SerializeField]
	private TweenColorType m_Type;
	[SerializeField]
	private float m_nFrom;
	[SerializeField]
	private float m_nTo;
	[SerializeField]
	private float m_nTime;

	public bool IsPlaying
	{
		get{
			return m_isPlaying;
		}
	}
	public TweenColorType Type
	{
		get{
			return m_Type;
		}
	}
	public float CurValue
	{
		get{
			return m_nCurValue;
		}
	}
	
	private float m_nCurValue;
	private bool m_isPlaying;

	private float m_nSpeed;

	private int m_nDir;


	public void InitItem()
	{
		if(m_nFrom > m_nTo)
		{
			// When from equals to, the direction is 1 and the first update reaches the target
			// immediately.
			m_nDir = -1;
		}
		else
		{
			m_nDir = 1;
		}
		m_nCurValue = m_nFrom;
		// E.g. from 0 to 255 over 2 seconds gives 127.5 units per second.
		m_nSpeed = Mathf.Abs(m_nFrom - m_nTo) / m_nTime;
	}

	public void Play()
	{
		m_isPlaying = true;
	}

	public void DoUpdate()
	{
		if(! m_isPlaying)
		{
			return;
		}
		// A long frame can overshoot the target; the checks below clamp it back to m_nTo.
		m_nCurValue += m_nSpeed * Time.deltaTime * m_nDir;
		if(m_nDir == 1)
		{
			if(m_nCurValue >= m_nTo)
			{
				m_nCurValue = m_nTo;
				m_isPlaying = false;
			}
		}
		else
		{
			if(m_nCurValue <= m_nTo)
			{
				m_nCurValue = m_nTo;
				m_isPlaying = false;
			}
		}
	}
}

public class TweenMaterialColor : MonoBehaviour 
{
	[SerializeField]
	private Material m_material;
	[SerializeField]
	private string m_strColorName;

	[SerializeField]
	private TweenMaterialColorItem[] m_TweenMatColorItem;


	private bool m_isPlaying;

	public void InitTween()
	{
		for(int i = 0 ; i < m_TweenMatColorItem.Length ; i++)
		{
			m_TweenMatColorItem[i].InitItem();
		}

		if(m_material != null)
		{
			if(m_material.HasProperty(m_strColorName))
			{
				m_material.SetColor(m_strColorName , GetCurrentColor());
			}
			else
			{
				Debug.Log("TweenMaterialColor InitTween,Material Not HasProperty " + m_strColorName);
			}
		}
		else
		{
			Debug.Log("TweenMaterialColor InitTween,m_material can not be null.");
		}

		CheckHasSameLogic();
	}

	void CheckHasSameLogic()
	{
		List<TweenColorType> lstColorType = new List<TweenColorType>();
		for(int i = 0 ; i < m_TweenMatColorItem.Length ; i++)
		{
			// Logs only the first duplicate and stops. In GetCurrentColor the later item for a
			// channel overwrites the earlier one.
			if(lstColorType.Contains(m_TweenMatColorItem[i].Type))
			{
				Debug.LogError("TweenMaterialColor CheckHasSameLogic,m_TweenMatColorItem change  :" + m_TweenMatColorItem[i].Type + " ,Bigger than 1");
				break;
			}
			lstColorType.Add(m_TweenMatColorItem[i].Type);
		}
		lstColorType = null;
	}

	public void Play()
	{
		CheckHasSameLogic();
		for(int i = 0 ; i < m_TweenMatColorItem.Length ; i++)
		{
			// Re-initialising makes every Play restart from m_nFrom, even mid-tween.
			m_TweenMatColorItem[i].InitItem();
			m_TweenMatColorItem[i].Play();
		}

		if(m_material != null)
		{
			if(m_material.HasProperty(m_strColorName))
			{
				m_material.SetColor(m_strColorName , GetCurrentColor());
				// Update only runs tweens when this flag is true, so it never touches a missing
				// material or property.
				m_isPlaying = true;
			}
			else
			{
				Debug.Log("TweenMaterialColor Play,Material Not HasProperty " + m_strColorName);
				m_isPlaying = false;
			}
		}
		else
		{
			Debug.Log("TweenMaterialColor Play,m_material can not be null.");
			m_isPlaying = false;
		}
		
	}

	/// <summary>
	/// Reads every item's current value; Update alone advances them. Values on the
	/// 0–255 scale are scaled, e.g. 128 becomes about 0.502. Channels without an item stay at 1.
	/// </summary>
	Color GetCurrentColor()
	{
		Color colorCur = Color.white;
		for(int i = 0 ; i < m_TweenMatColorItem.Length ; i++)
		{
			float nVal = m_TweenMatColorItem[i].CurValue / 255.0f;
			switch(m_TweenMatColorItem[i].Type)
			{
				case TweenColorType.R:
				{
					colorCur.r = nVal;
					break;
				}
				case TweenColorType.G:
				{
					colorCur.g = nVal;
					break;
				}
				case TweenColorType.B:
				{
					colorCur.b = nVal;
					break;
				}
				case TweenColorType.A:
				{
					colorCur.a = nVal;
					break;

				}
			}
			

		}
		return colorCur;
	}

	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.A))
		{
			Play();
		}
		if(! m_isPlaying)
		{
			return;
		}
		
		// Reset, then set again if any item is still running. The final frame still writes the
		// clamped end values.
		m_isPlaying = false;
		for(int i = 0 ; i < m_TweenMatColorItem.Length ; i++)
		{
			m_TweenMatColorItem[i].DoUpdate();
			if(m_TweenMatColorItem[i].IsPlaying)
			{
				m_isPlaying = true;
			}
		}
		m_material.SetColor(m_strColorName , GetCurrentColor());

		
	}



	
}
