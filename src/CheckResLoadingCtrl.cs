/*
 * Shows a loading label when a CheckResLoadingType arrives on the CHECK_RES_LOADING_SHOW message.
 * Show looks up that type's text in the inspector dictionary and builds one string per suffix. It
 * hides the object when no text is found. When there is more than one string, Update cycles
 * through them every m_FPS seconds, so m_FPS is an interval rather than a frame rate.
 */
using UnityEngine;
using System;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;

public class CheckResLoadingCtrl : MonoBehaviour
{
	#region 内部类
	
	[Serializable]
	private class TypeStringKVP : SerializableKVP<CheckResLoadingType, string>
	{}
	
	[Serializable]
	private class TypeStringDic : SerializableDictionary<CheckResLoadingType, string, TypeStringKVP>
	{}
	
	#endregion
	
	#region Inspector
	
	[SerializeField]
	private TypeStringDic m_ContentDic;
	
	[SerializeField]
	private UILabel m_LblContent;
	
	[SerializeField]
	private float m_FPS;
	
	[SerializeField]
	private string[] m_SuffixArr;
	
	#endregion
	
	#region 字段
	
	private float m_UpdateCache;
	
	private bool m_IsMulti;
	
	private string[] m_ContentCacheArr;
	
	private int m_Index;
	
	#endregion
	
	#region Mono
	
	public void Awake()
	{
		GlobalFunc.SetFont(gameObject);
		Messenger<CheckResLoadingType>.AddListener("CHECK_RES_LOADING_SHOW", Show);
	}
	
	public void OnDestroy()
	{
		// Removing the same handler on destroy stops the messenger from calling Show on a
		// destroyed object.
		Messenger<CheckResLoadingType>.RemoveListener("CHECK_RES_LOADING_SHOW", Show);
	}
	
	private void Update()
	{
		if (m_IsMulti)
		{
			m_UpdateCache += Time.deltaTime;
			if (m_UpdateCache >= m_FPS)
			{
				NextIndex();
				RefreshContent();
				// Subtracting instead of zeroing keeps leftover time: with m_FPS 0.5 and a cache
				// of 0.55, 0.05 carries over toward the next step.
				m_UpdateCache -= m_FPS;
			}
		}
	}
	
	public void Show(CheckResLoadingType type)
	{
		var content = GetContent(type);
		m_UpdateCache = 0;
		m_Index = 0;
		
		if (!string.IsNullOrEmpty(content))
		{
			BuildContentCache(content);
			RefreshContent();
			gameObject.SetActive(true);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
	
	#endregion
	
	#region 私有方法GetContent
	
	private string GetContent(CheckResLoadingType type)
	{
		string content = null;
		if (m_ContentDic != null)
		{
			content = m_ContentDic[type];
		}
		return content;
	}
	
	#endregion
	
	#region 私有方法BuildContentCache
	
	private void BuildContentCache(string content)
	{
		var suffixArrLen = m_SuffixArr == null ? 0 : m_SuffixArr.Length;
		
		if (suffixArrLen > 0)
		{
			m_ContentCacheArr = new string[suffixArrLen];
			for (var i = 0; i < suffixArrLen; i++)
			{
				// With content "Loading" and suffixes ".", "..", "...", the cache holds three
				// strings shown in that order.
				m_ContentCacheArr[i] = content + m_SuffixArr[i];
			}
		}
		else
		{
			m_ContentCacheArr = new string[]{content};
		}
		
		// A single string, from no suffixes or one suffix, leaves Update idle, so the label stays
		// static.
		m_IsMulti = m_ContentCacheArr.Length > 1;
	}
	
	#endregion
	
	#region 私有方法RefreshContent
	
	private void RefreshContent()
	{
		if (m_Index < m_ContentCacheArr.Length)
		{
			SetContent(m_ContentCacheArr[m_Index]);
		}
	}
	
	#endregion
	
	#region 私有方法SetContent
	
	private void SetContent(string text)
	{
		if (m_LblContent != null)
		{
			m_LblContent.text = text;
		}
	}
	
	#endregion
		
	#region 私有方法NextIndex
	
	private void NextIndex()
	{
		// Wraps back to 0 after the last entry: with three strings the index runs 0, 1, 2, 0.
		if (m_Index < 0 || m_Index >= (m_ContentCacheArr.Length - 1))
		{
			m_Index = 0;
		}
		else
		{
			m_Index += 1;
		}
	}
	
	#endregion
}
