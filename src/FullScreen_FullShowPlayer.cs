/*
 * Shows a player model full screen through a UI camera and lets the user play showcase effects on
 * it. Every ShowPlayer overload ends in the eight-argument version, which stores the player and
 * back callback, builds the role camera, hands the player to the scrutinize control and attaches
 * photo capture. After ShowPlayer, InitShowTimeArea can build a CShowTimeMgr from PlayMakerFSMs
 * and fill the selector with item names keyed by FSM key. The button and selector handlers then
 * start and stop effects by key. HidePlayer reverses all of this and resets the shared PreViewData
 * fields. GlobAniEffectCtrl separately toggles an effect object and replays its animation clip.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.PreView;
using System;
using System.Collections.Generic;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;

/// <summary>
/// Keeps the shown player, back callback and show-time state between ShowPlayer and HidePlayer;
/// HidePlayer clears all of it.
/// </summary>
public class FullScreen_FullShowPlayer : MonoBehaviour 
{ 
	[SerializeField]
	private GameObject mFullGo;
	
	[SerializeField]
	private Camera mFullCamera;
	
	[SerializeField]
	private float m_FieldOfView = 20f; // 0.001-179
	
	[SerializeField]
	private Vector3 m_CameraPos = Vector3.zero;
	
	[SerializeField]
	private GameLayer m_GameLayer = GameLayer.Player_UI;
	
	[SerializeField]
	private PlayerScrutinizeControl mFullPlayerControl ;
	
	[SerializeField]
	private Transform mFullPlayerTL ;
	
	[SerializeField]
	private Transform mFullPlayerBR ;
	
	[SerializeField]
	private Transform m_FullPhotoDock;
	
	[SerializeField]
	private PopListPanel m_ShowTimeSelector;
	
	[SerializeField]
	private GameObject m_ShowTimeArea;
	
	[SerializeField]
	private UILabel m_ShowTimeBtnLal;
	
	[SerializeField]
	private GameObject m_FullBG;
	
	/// <summary>
	/// Called once by HidePlayer and then cleared, so a second HidePlayer does not call it again.
	/// </summary>
	private OnBack m_OnBackHandler;
	
	private AllPlayBase m_Player;
	//预览秀场动作相关变量
	private CShowTimeMgr showTimeMgr;
	private int m_LastIndex = 0; 
	/// <summary>
	/// Holds the selected FSM key, which is an item ID, not a position in the selector list; it
	/// starts at the first sorted key and changes through OnChangeShowTimeTaskType.
	/// </summary>
	private int m_CurrentIndex = 0; 
	/// <summary>
	/// True while the selected effect is playing; the button label and the replay on selection
	/// change both follow it.
	/// </summary>
	private bool m_ShowTimeOpen = false;

	/// <summary>
	/// Starts with the view and its background hidden until ShowPlayer turns them on.
	/// </summary>
	public void Init()
	{
		UIUtils.SetActive(mFullGo, false);
		UIUtils.SetActive(m_FullBG, false);
	}
	
	public void ShowPlayer(AllPlayBase player, OnBack onBack, PlayerStyleType styleType, byte moveType = 0)
	{
		ShowPlayer(player, onBack, styleType, moveType, m_CameraPos, m_FieldOfView);
	}
	
	public void ShowPlayer(AllPlayBase player, OnBack onBack, PlayerStyleType styleType, byte moveType, CameraLevel camLevel)
	{
		ShowPlayer(player, onBack, styleType, moveType, m_CameraPos, new CameraLevel(CameraLevel.Default), m_GameLayer, m_FieldOfView);
	}
	
	/// <summary>
	/// Uses the default camera level and the serialized layer, with the given position and field of
	/// view.
	/// </summary>
	public void ShowPlayer(AllPlayBase player, OnBack onBack, PlayerStyleType styleType, byte moveType, Vector3 cameraPos, float fieldOfView)
	{
		ShowPlayer(player, onBack, styleType, moveType, cameraPos, new CameraLevel(CameraLevel.Default), m_GameLayer, fieldOfView);
	}
	
	/// <summary>
	/// A null player logs and returns before any state changes, so the view stays hidden and no
	/// earlier handler is replaced.
	/// </summary>
	public void ShowPlayer(AllPlayBase player, OnBack onBack, PlayerStyleType styleType, byte moveType, Vector3 cameraPos, CameraLevel camLevel, GameLayer targetLayer, float fieldOfView)
	{
		if(player == null)
		{
			Debug.Log("Full Show Player Error: player is null");
			return;
		}
		// Stored globally so other preview code can read the move type; HidePlayer resets it to 0.
		PreViewData.PreViewMoveType = moveType;
		m_OnBackHandler = onBack;
		m_Player = player;
		UIUtils.SetActive( mFullGo, true );
		UIUtils.SetActive( m_FullBG, true );
		// The role camera is fitted between the top-left and bottom-right anchors, so both
		// transforms must be assigned.
		player.CreateUIRoleCamera(mFullPlayerTL.position, 
		                          mFullPlayerBR.position,
		                          mFullCamera, camLevel, targetLayer, fieldOfView);
		Camera cam = m_Player.GetCachedCamera();
		if( cam != null )
		{
			cam.farClipPlane = 20f;
            cam.fieldOfView = fieldOfView;
			cam.transform.localPosition = cameraPos;
		}
		else
		{
			Debug.LogError("WeddingRing_ShowPlayer.CreatePlayer can not be null");
		}
		
		// The scrutinize control gets the position relative to the player's default camera; for
		// example, with the serialized default of Vector3.zero the offset is minus
		// DEFAULT_CAMERA_POS.
		mFullPlayerControl.Offset = cameraPos - PlayerBase.DEFAULT_CAMERA_POS;
		mFullPlayerControl.TargetPlayer = m_Player;
		player.GetCurrentStyle( styleType );
		
		PhotoCaptureControl.AttachPhotoCapture(m_FullPhotoDock, false, null, null, 0);
		return;
	}
	
	/// <summary>
	/// Ends the current effect while the manager still exists, then tears down the camera and photo
	/// capture. It calls the back handler before clearing the player and handler fields.
	/// </summary>
	public void HidePlayer()
	{
		if(showTimeMgr != null)
		{
			showTimeMgr.EndShowTimeEffectByID(m_CurrentIndex);
		}

		UIUtils.SetActive( mFullGo, false );
		UIUtils.SetActive( m_FullBG, false );
		
		if(m_Player != null)
		{
			m_Player.DestroyUIRoleCamera();
			PhotoCaptureControl.DettachPhotoCapture();
		}
		
		if( m_OnBackHandler != null )
		{
			m_OnBackHandler();
		}
		m_Player = null;
		m_OnBackHandler = null;

		showTimeMgr = null;
		m_LastIndex = 0;
		m_CurrentIndex = 0; 
		m_ShowTimeOpen = false;
		
		
		PreViewData.IsOpenPreView = false;
		PreViewData.PreViewMoveType = 0;
	}

	/// <summary>
	/// Builds the selector options from the manager's FSM keys. It sets the selector and
	/// m_CurrentIndex to the first sorted key. Keys with no item data get no option, and a repeated
	/// key would make Dictionary.Add throw.
	/// </summary>
	public Dictionary<int,string> GetTaskOptionsStrList()
	{
		Dictionary<int, string> optionDic = new Dictionary<int, string>();
		
		if(showTimeMgr != null)
		{
			List<int> keyList = showTimeMgr.FsmKeys;
            // The key list is sorted in place by item ID through SortByItemID before the first key
            // is taken.
            keyList.Sort(new SortComparer<int>(new GetComparable<int>[1]{SortByItemID}, new bool[1] {false}));
			if(keyList != null)
			{
				if(m_ShowTimeSelector != null && keyList.Count > 0)
				{
					m_ShowTimeSelector.CurIndex = keyList[0];
					m_CurrentIndex = m_ShowTimeSelector.CurIndex;
				}
				for(int i = 0; i < keyList.Count; i++)
				{
					CItemInfo cIteminfo = ItemDataMgr.GetByID((uint)keyList[i]);
					if(cIteminfo != null)
					{
						optionDic.Add(keyList[i] , cIteminfo.m_strName);
					}
				}
			}
		}
		
		return optionDic;
	}

	/// <summary>
	/// Hides the area first and shows it only for a non-empty FSM list. An existing manager is
	/// reused and refilled rather than replaced.
	/// </summary>
	public void InitShowTimeArea(List<PlayMakerFSM> fsmList)
	{
		UIUtils.SetActive(m_ShowTimeArea, false);
		if(fsmList != null && fsmList.Count > 0)
		{
			UIUtils.SetActive(m_ShowTimeArea, true);
			if(showTimeMgr == null)
			{
				showTimeMgr = new CShowTimeMgr();
			}
			
			showTimeMgr.InitPalyerMakerDic(fsmList);
		}
		if(m_ShowTimeSelector != null)
		{
			// The options are rebuilt even when the list is empty; they then come from any manager
			// kept from an earlier call, or are empty if there is none.
			m_ShowTimeSelector.OptionDic = GetTaskOptionsStrList();

		}
		RefreshShowTimeBtn();
	}

	/// <summary>
	/// Toggles play or stop for the selected key only when a manager exists, but the label is
	/// refreshed in every case.
	/// </summary>
	void OnShowTimeBtn()
	{
		if(showTimeMgr != null)
		{
			m_ShowTimeOpen = !m_ShowTimeOpen;
			if(m_ShowTimeOpen)
			{
				showTimeMgr.PlayShowTimeEffectByID(m_CurrentIndex);		
			}
			else
			{
				showTimeMgr.EndShowTimeEffectByID(m_CurrentIndex);
			}
		}
		RefreshShowTimeBtn();
	}
	
	void RefreshShowTimeBtn()
	{
		if(m_ShowTimeOpen)
		{
			UIUtils.LabelShow(m_ShowTimeBtnLal, "PreView_Close");
		}
		else
		{
			UIUtils.LabelShow(m_ShowTimeBtnLal, "PreView_Open");	
		}
	}
	
	/// <summary>
	/// Stops the old key's effect before switching. The new one is played only if show time is on,
	/// so switching while off just changes the selection.
	/// </summary>
	void OnChangeShowTimeTaskType(System.Object index)
	{
		if(showTimeMgr != null)
		{
			showTimeMgr.EndShowTimeEffectByID(m_CurrentIndex);		
			// The selector passes the key as a boxed object; the unboxing cast throws unless it is
			// an int.
			m_CurrentIndex = (int)index;
			if(m_ShowTimeOpen)
			{
				showTimeMgr.PlayShowTimeEffectByID(m_CurrentIndex);
			}
		}
	}

    /// <summary>
    /// Sort key for the FSM key list: each key is compared as its own integer value.
    /// </summary>
    private IComparable SortByItemID(int id)
    {
        return id;
    }
	
	private void OnClickClose()
	{
		HidePlayer();
	}

	public delegate void OnBack();

	/// <summary>
	/// What the full-screen view shows, passed as its move type; Player, the first, is the plain
	/// player the default move type 0 stands for.
	/// </summary>
	public enum FullShowPlayerShowType : byte
	{
		Player,
	}
}

/// <summary>
/// Serializable helper that shows or hides an effect object and restarts its default animation
/// clip; either reference may be left unassigned.
/// </summary>
[Serializable]
public class GlobAniEffectCtrl
{
	[SerializeField]
	private GameObject m_GoEffect;
	
	[SerializeField]
	private Animation m_AniEffect;
	
	public void ShowEffect()
	{
		if(m_GoEffect != null)
		{
			m_GoEffect.SetActive(true);
		}
		
		if(m_AniEffect != null)
		{
			// The clip is only played when its object is active in the hierarchy and a default
			// clip is set.
			if(m_AniEffect.gameObject.activeInHierarchy && m_AniEffect.clip != null)
			{
				AnimationState state = m_AniEffect[m_AniEffect.clip.name];
				
				if(state != null)
				{
					// Rewinds to the start when stopped or finished (normalizedTime 1); a clip
					// still mid-play keeps its time before Play is called.
					if(!m_AniEffect.isPlaying || state.normalizedTime == 1.0f)
					{
						state.normalizedTime = 0;
					}
					m_AniEffect.Play();
				}
			}
		}
	}
	
	public void HideEffect()
	{
		if(m_GoEffect != null)
		{
			m_GoEffect.SetActive(false);
		}
		
		if(m_AniEffect != null)
		{
			m_AniEffect.Stop();
		}
	}
}
