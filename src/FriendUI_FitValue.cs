/*
 * Shows a friend's fit-value panel: the friend's current star degree, their big photo, and a
 * pageable view of one degree's conditions. OnInitData clamps the starting display degree into the
 * range from m_MinFitDegree to the display widget's Level. The previous and next handlers step
 * that degree within the same range and call SetDisplayData each time, which refreshes the stars,
 * the condition rows and the button visibility. The photo loads through a lazily created coroutine
 * helper, which is stopped and the photo released when the component is disabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Logic.Friend;

public class FriendUI_FitValue : MonoBehaviour {
	
	[SerializeField]
	private Glob_UIPhoto m_Photo;
	
	[SerializeField]
	private UIStarLevel m_StarDegree;
	
	[SerializeField]
	private UIStarLevel m_DisplayDegree;
	
	[SerializeField]
	private FriendUI_DegreeItemList m_DegreeItemList;
	
	[SerializeField]
	private GameObject m_PrevBtn;
	
	[SerializeField]
	private GameObject m_NextBtn;
	
	[SerializeField]
	private int m_MinFitDegree = 1;
	
	
	private int m_CurDisplayDegree;
	
	private CoroutineHelper<uint> m_PhotoCoroutine;
	
	private CoroutineHelper<uint> PhotoCoroutine
	{
		get{
			if(m_PhotoCoroutine==null)
			{
				m_PhotoCoroutine = new CoroutineHelper<uint>(this,LoadPhoto);
			}
			return m_PhotoCoroutine;
		}
	}
	
	void OnDisable()
	{
		ReleasePhoto();
	}
	
	public void OnInitData(uint roleId)
	{
		FriendInfo info = FriendData.GetFriend(roleId);
		if(info ==null)
		{
			return ;
		}
		if(m_StarDegree != null)
		{
			m_StarDegree.SetStarNum(info.m_FitDegree);
		}
		
		// E.g. with min 1 and Level 5, fit degree 0 opens on degree 1 and fit degree 7 opens on
		// degree 5.
		m_CurDisplayDegree = Mathf.Clamp(info.m_FitDegree, m_MinFitDegree, m_DisplayDegree.Level);
		
		PhotoCoroutine.StartCoroutine(roleId, true);
		
		SetDisplayData();
	}
	
	private void SetDisplayData()
	{
		StarFriendDegreeCondition degreeCondition = FriendStarData.GetStarDegreeCondition(m_CurDisplayDegree);
		if(degreeCondition !=null)
		{
			m_DisplayDegree.SetStarNum(degreeCondition.m_StarNum);
		}
		if(m_DegreeItemList!=null)
		{
			m_DegreeItemList.InitData(m_CurDisplayDegree);
		}
		
		// Previous and next are hidden at the ends of the range, matching the guards in the click
		// handlers.
		UIUtils.SetActive(m_PrevBtn,m_CurDisplayDegree>m_MinFitDegree);
		UIUtils.SetActive(m_NextBtn,m_CurDisplayDegree<m_DisplayDegree.Level);
	}
	
	private void OnClickPrevious()
	{
		if(m_CurDisplayDegree>m_MinFitDegree)
		{
			m_CurDisplayDegree--;
			SetDisplayData();
		}
	}
	
	private void OnClickNext()
	{
		if(m_CurDisplayDegree<m_DisplayDegree.Level)
		{
			m_CurDisplayDegree++;
			SetDisplayData();
		}
	}
	
	private void OnClickClose()
	{
		this.gameObject.SetActive(false);
	}
	
	IEnumerator LoadPhoto(uint roleId)
	{
		if(m_Photo !=null)
		{
			IEnumerator itor = m_Photo.LoadPhoto(roleId,Sex_Type.Male,PhotoType.Big);
			while(itor.MoveNext())
			{
				yield return null;
			}
		}
	}
	
	private void ReleasePhoto()
	{
		PhotoCoroutine.StopCoroutine();
		if(m_Photo !=null)
		{
			m_Photo.ReleasePhoto();
		}
	}
}
