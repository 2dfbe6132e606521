/*
 * Loads the prefab for one business card slot through UIPrefabLoader and places it under m_Target
 * with the configured rotation, scale and position. It tracks two names: m_LoadingName for the
 * request in flight and m_LoadedName for the prefab now shown. A new request drops any pending
 * one, and OnFinishLoad accepts only the pending name. When that load finishes, the new object
 * replaces the old one, which is destroyed and its prefab released. Load start and end are
 * reported through OnLoadStateChange and the global loading indicator.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.BusinessCard;
using PrideLor.Client.Logic.Loading;
using UnityEngine;

public class BusinessCardLoader : MonoBehaviour
{
	public Callback<BusinessCardLoader, bool> OnLoadStateChange { get; set; }
	public EBusinessCardType CardType { get { return m_CardType; } }
	public GameObject LoadedGO { get { return m_LoadedGO; } }

	/// <summary>
	/// Set-only, and it notifies on every assignment; BusinessCardMain counts these calls, so each
	/// path here that drops a pending load also sets it false.
	/// </summary>
	private bool IsLoading
	{
		set
		{
			if (null != OnLoadStateChange) OnLoadStateChange(this, value);

			LoadingMgr.ShowLoading(value);
		}
	}
	public void ShowId (uint id)
	{
		// The prefab name depends on the id, this slot's type and m_IsMy; BusinessCardMain passes
		// 0 for slots with no equipped card.
		LoadBusinessCard (BusinessCardData.GetPrefabName (id, m_CardType, m_IsMy));
	}

	public void Release ()
	{
		if (null != m_LoadedGO)
		{
			Destroy (m_LoadedGO);
		}
		m_LoadedGO = null;
		if (!string.IsNullOrEmpty (m_LoadedName))
		{
			UIPrefabLoader.Instance.ReleaseUIPrefab (m_LoadedName, OnFinishLoad);
			m_LoadedName = null;
		}
		// A still-pending load is released as well and its loading state closed, so listeners stop
		// counting it.
		if (!string.IsNullOrEmpty (m_LoadingName))
		{
			UIPrefabLoader.Instance.ReleaseUIPrefab (m_LoadingName, OnFinishLoad);
			m_LoadingName = null;
			IsLoading = false;
		}
	}

	private void LoadBusinessCard (string res)
	{
		if (!string.IsNullOrEmpty (res))
		{
			// The superseded request is released and its loading state closed before the new one
			// opens, so the counts stay paired.
			if (!string.IsNullOrEmpty (m_LoadingName))
			{
				UIPrefabLoader.Instance.ReleaseUIPrefab (m_LoadingName, OnFinishLoad);
				IsLoading = false;
			}
			m_LoadingName = res;
			IsLoading = true;
			UIPrefabLoader.Instance.LoadUIPrefab (res, OnFinishLoad);
		}
		else
		{
			// An empty prefab name clears the current card; it is only reported as an error when
			// this slot is marked necessary.
			ReleaseLast ();
			if (m_Necessary)
			{
				Debug.LogError ("PersonalBoard_BusinessCardCtrl.LoadBusinessCard background can not be null");
			}
		}
	}
	private void ReleaseLast ()
	{
		if (null != m_LoadedGO)
		{
			Destroy (m_LoadedGO);
		}
		m_LoadedGO = null;
		if (!string.IsNullOrEmpty (m_LoadedName))
		{
			UIPrefabLoader.Instance.ReleaseUIPrefab (m_LoadedName, OnFinishLoad);
		}
		m_LoadedName = null;
	}

	private void OnFinishLoad (string res)
	{
		if (res == m_LoadingName)
		{
			// The old object stays on screen until the new one is parented and active, then it is
			// destroyed.
			GameObject oldGO = m_LoadedGO;
			m_LoadedGO = UIPrefabLoader.Instance.GetUIPrefab (res);
			if (null != m_LoadedGO)
			{
				SetParent (m_LoadedGO.transform);
				m_LoadedGO.SetActive (true);
			}
			IsLoading = false;
			if (null != oldGO)
			{
				Destroy (oldGO);
			}
			oldGO = null;
			if (!string.IsNullOrEmpty (m_LoadedName))
			{
				UIPrefabLoader.Instance.ReleaseUIPrefab (m_LoadedName, OnFinishLoad);
			}
			m_LoadedName = m_LoadingName;
			m_LoadingName = null;
		}
		else
		{
			Debug.LogError ("PersonalBoard_BusinessCardCtrl.OnFinishLoad res is not same to m_LoadingName");
			UIPrefabLoader.Instance.ReleaseUIPrefab (res, OnFinishLoad);
		}
	}
	private void SetParent (Transform trans)
	{
		if (null != trans)
		{
			// Rotation, scale and position are set after parenting, so they are relative to
			// m_Target.
			trans.parent = m_Target;
			trans.localRotation = Quaternion.Euler (m_Rotation);
			trans.localScale = m_Scale;
			trans.localPosition = m_Pos;
		}
	}

	[SerializeField] private EBusinessCardType m_CardType = EBusinessCardType.Max;
	[SerializeField] private bool m_IsMy;
	[SerializeField] private bool m_Necessary;
	[SerializeField] private Transform m_Target;
	[SerializeField] private Vector3 m_Scale = Vector3.one;
	[SerializeField] private Vector3 m_Pos = Vector3.zero;
	[SerializeField] private Vector3 m_Rotation = Vector3.zero;
	private string m_LoadedName;
	private string m_LoadingName;
	private GameObject m_LoadedGO;
}
