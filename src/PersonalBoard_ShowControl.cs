/*
 * Builds an avatar preview of the local player and, when a partner exists, of the partner as well,
 * and renders it through a UI role camera framed by two corner transforms. ShowPlayer(true)
 * reserves a model position. It then either asks the server for the partner's person info or
 * starts the ShowPlayers coroutine directly, and the server reply reaches OnGetPersonInfoResult,
 * which starts the same coroutine. ShowPlayers builds the main player, then the partner, prepares
 * paired body animations, creates the body camera and finally clears m_bCreating, which
 * TakeOffPlayer and RevertPlayer wait on. While the body view is up, an animation event and Update
 * alternate a 2-second pause with a random paired animation, and ShowPlayer(false) tears
 * everything down through ClearData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Logic.ObjectPosition;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Couple;
using PrideLor.Client.Network.Wedding;
using PrideLor.Client.Network.Child;
using PrideLor.Client.Logic.Child;

public class PersonalBoard_ShowControl : NetMonoBehaviour
{
	/// <summary>
	/// Corner markers whose world positions are passed to CreateUIRoleCamera and UpdateUIRoleCamera
	/// to frame the avatar in the normal layout.
	/// </summary>
	[SerializeField]
	private Transform    				m_TransPlayerTL				= null;
	[SerializeField]
	private Transform    				m_TransPlayerBR				= null;
	[SerializeField]
	private PlayerScrutinizeControl		m_ScrutinizeControlPlayer	= null;
    [SerializeField]
    private UnityEngine.Camera          m_Camera                    = null;
    [SerializeField]
    private UISprite                    m_SpriteLoading             = null;
	/// <summary>
	/// Alternate corner pair, used only when RefreshCameraPos is called with isWeddingInfo true.
	/// </summary>
	[SerializeField]
	private Transform    				m_WeddingTransPlayerTL		= null;
	[SerializeField]
	private Transform    				m_WeddingTransPlayerBR		= null;
	/// <summary>
	/// Gets the same AllPlayBase target as m_ScrutinizeControlPlayer in CreateBodyCamera and is
	/// cleared together with it.
	/// </summary>
	[SerializeField]
	private PlayerScrutinizeControl		m_WeddingScrutinizeControlPly= null;

	/// <summary>
	/// None means no view has been chosen yet; ShowPlayers turns None into Body when it finishes,
	/// and ShowLoading hides the sprite for Face even while creating.
	/// </summary>
	private enum ShowType : byte
	{
		None	= 0,
		Body	= 1,
		Face	= 2,
	}

	private	ShowType					m_eShowType					= ShowType.None;
	/// <summary>
	/// Position reserved from ObjectPositionData while the preview is shown; both avatars are
	/// placed here, and ClearData hands it back.
	/// </summary>
	private Vector3						m_VecPlayerPosition			= ObjectPositionData.DefaultPositon;
	/// <summary>
	/// Set by ShowPlayer(true); ShowAllBody does nothing until it is true.
	/// </summary>
	private	bool						m_bInitAvatar				= false;
	/// <summary>
	/// True from ShowPlayer(true) until ShowPlayers finishes; TakeOffPlayer and RevertPlayer spin
	/// on it so they never touch half-built avatars.
	/// </summary>
	private	bool						m_bCreating					= false;
	/// <summary>
	/// Once false, late person-info replies and camera creation are ignored.
	/// </summary>
	private bool						m_bNeedToShow				= false;
	/// <summary>
	/// True once the body camera exists; it gates the paired animations and stops ShowAllBody from
	/// rebuilding the camera.
	/// </summary>
	private	bool						m_bShowBody					= false;
	/// <summary>
	/// Lets ShowPlayers skip rebuilding the main player; reset when ClearData destroys it.
	/// </summary>
	private	bool						m_bCreateMainPlayer			= false;
	private PlayerBase					m_MainPlayer				= null;
	private PlayerBase					m_CouplePlayer				= null;
	/// <summary>
	/// Countdown in seconds between the end of one paired animation and the start of the next;
	/// reset to 2 each time it is used.
	/// </summary>
	private	float						m_nInterval					= 2f;
	private string						m_strBoyFaceAniName			= "R_POSE01";
	private string						m_strGirlFaceAniName		= "L_POSE01";
	private bool						m_bStartPlayBodyAni			= false;
	/// <summary>
	/// Number of index slots valid in both lists: the smaller of their two counts.
	/// </summary>
	private int							m_nPlayerAniCount			= 0;
	/// <summary>
	/// Parallel lists: entry i of the player list is played together with entry i of the couple
	/// list.
	/// </summary>
	private List<string>				m_ListPlayerAniName			= new List<string>();
	private List<string>				m_ListCoupleAniName			= new List<string>();

	protected override void OnEnable ()
	{
		base.OnEnable ();
		// The wedding ring preview event toggles the avatar cameras only while this component is
		// enabled; OnDisable removes the listener.
		Messenger<bool>.AddListener ("WEDDINGRING_PREVIEW_EVT", this.OnHandlePlayer);
	}
	
	protected override void OnDisable ()
	{
		base.OnDisable ();
		Messenger<bool>.RemoveListener ("WEDDINGRING_PREVIEW_EVT", this.OnHandlePlayer);
	}

	// 显示玩家虚拟形象
	public void ShowPlayer(bool show)
	{
		// Stored first so that a server reply arriving after hiding is dropped by
		// OnGetPersonInfoResult.
		m_bNeedToShow = show;
		if (show)
		{
			m_bInitAvatar										= true;
			m_bCreating											= true;
			m_eShowType											= ShowType.None;
			ShowLoading();
			m_VecPlayerPosition									= ObjectPositionData.RegistModelPosition();
			// With a partner, the partner's appearance comes from the server; ShowPlayers starts
			// only when OnGetPersonInfoResult receives the matching reply.
			if (CoupleData.m_HasCouple &&
			    CoupleData.m_MyCoupleInfo != null)
			{
				GameMsg_C2S_GetPersonInfo tempInfo				= new GameMsg_C2S_GetPersonInfo();
				tempInfo.m_RoleID								= CoupleData.m_MyCoupleInfo.m_CoupleRoleId;
				NetworkMgr.SendMsg(tempInfo);
			}
			else
			{
				// ShowPlayers builds a partner only for a non-null info with a non-zero m_nRoleId.
				PersonInfo tempInfo								= new PersonInfo();
				base.StartCoroutine("ShowPlayers", tempInfo);
			}
		}
		else
		{
			// The dressing coroutines are stopped before ClearData destroys the avatars they act
			// on.
			base.StopCoroutine("TakeOffPlayer");
			base.StopCoroutine("RevertPlayer");
			ChildManager.StopChildCreat(m_CouplePlayer);
			ChildManager.StopChildCreat(m_MainPlayer);
			ClearData();
		}
		
	}
	
	// 全身view
	public void ShowAllBody()
	{
		if (m_bInitAvatar)
		{
			m_eShowType										= ShowType.Body;
			ShowLoading();
			// Stops whichever dressing coroutine is running so the two never interleave.
			// RevertPlayer restarts only while the body camera is absent, so repeated calls in
			// body view just refresh the loading sprite.
			base.StopCoroutine("TakeOffPlayer");
			base.StopCoroutine("RevertPlayer");
			if (false == m_bShowBody)
			{
				base.StartCoroutine("RevertPlayer");
			}
		}
	}
	
	// Use this for initialization
	void Start() 
	{
		// Person-info replies feed the partner avatar; child replies attach a child model to one
		// of the two avatars.
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetPersonInfoResult, OnGetPersonInfoResult);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetChildByParentIDRes, CreatModelByAttr);
	}
	
	// Update is called once per frame
	private void Update()
	{
		// PlayAinmationEvent sets this flag. The 2-second countdown then runs down frame by frame
		// (about 120 frames at 60 fps), starts one random pair, and waits for the next event.
		if (m_bStartPlayBodyAni)
		{
			m_nInterval										-= Time.deltaTime;
			if (m_nInterval < 0)
			{
				m_nInterval									= 2f;
				m_bStartPlayBodyAni							= false;
				PlayCoupleBodyAnimation						(true);
			}
		}
	}
	
	// 收到服务器返回的伴侣信息
	private void OnGetPersonInfoResult(GameMsgBase msg)
	{
		if (m_bNeedToShow)
		{
			GameMsg_S2C_GetPersonInfoResult tempMsg			= msg as GameMsg_S2C_GetPersonInfoResult;
			// The role id must equal the partner's, so unrelated GetPersonInfo replies do not
			// start a second build.
			if (tempMsg != null &&
			    tempMsg.personInfo.m_nRoleId == CoupleData.m_MyCoupleInfo.m_CoupleRoleId)
			{
				base.StartCoroutine("ShowPlayers", tempMsg.personInfo);
			}
		}
	}
	
	/// <summary>
	/// Picks the avatar whose role id equals BringOutID (main player or partner) and has
	/// ChildManager create the child beside it; ids matching neither avatar are ignored.
	/// </summary>
	private void CreatModelByAttr(GameMsgBase Msg)
	{
		GameMsg_S2C_GetChildByParentIDRes tempMsg			= Msg as GameMsg_S2C_GetChildByParentIDRes;
		if (tempMsg != null &&
		    tempMsg.m_GetChildInfo != null &&
		    tempMsg.m_GetChildInfo.BringOutID != 0)
		{
			uint tempId										= tempMsg.m_GetChildInfo != null ? tempMsg.m_GetChildInfo.BringOutID : 0;
			if (tempId > 0)
			{
				bool tempIsBoy								= false;
				PlayerBase tempPlayer						= null;
				if (tempId == CommonLogicData.MainPlayerID)
				{
					tempPlayer								= m_MainPlayer;
				}
				else if (tempId == CoupleData.CoupleRoleId)
				{
					tempPlayer								= m_CouplePlayer;
				}
				
				if (null != tempPlayer)
				{
					if (tempPlayer.RoleAttr != null)
					{
						tempIsBoy							= tempPlayer.RoleAttr.IsBoy;
					}
					// For a married couple with m_nSmallRoleId 0, the position is fixed for a girl
					// parent; otherwise it is fixed only for the parent whose id equals
					// m_nSmallRoleId. Example: married, small id 0, parent IsBoy false gives true.
					bool tempFixChildPosition				= false;
					if (CoupleData.m_MyCoupleInfo != null &&
						CoupleData.m_MyCoupleInfo.m_HasMarried)
					{
						if (CoupleData.m_MyCoupleInfo.m_nSmallRoleId == 0)
						{
							tempFixChildPosition			= !tempIsBoy;
						}
						else
						{
							if (tempId == CoupleData.m_MyCoupleInfo.m_nSmallRoleId)
							{
								tempFixChildPosition		= true;
							}
						}
					}
					ChildManager.CreatChildByMsg			(tempMsg.m_GetChildInfo, tempPlayer, GameLayer.Player_UI_Secnod, ChildStageState.Normal, false, tempFixChildPosition);
				}
			}
			else
			{
				Debug.LogError("PersonalBoard_ShowControl.CreatModelByAttr bringOutId should larger than 0");
			}
		}
	}
	
	private void CreateBodyCamera()
	{
		if (m_bNeedToShow &&
		    m_MainPlayer != null)
		{
		    m_MainPlayer.CreateUIRoleCamera					(m_TransPlayerTL.position, m_TransPlayerBR.position, m_Camera, GameLayer.Player_UI_Secnod);
			UnityEngine.Camera tempCamera					= m_MainPlayer.UIRoleCamera.GetComponent<UnityEngine.Camera>();
			// Far clip limited to 20 units for this preview camera.
			tempCamera.farClipPlane							= 20;
			// Wraps only the main player, with a null second argument, and shares it with both
			// scrutinize controls.
			AllPlayBase tempAllPlayBase						= new AllPlayBase(m_MainPlayer, null);
			m_ScrutinizeControlPlayer.TargetPlayer			= tempAllPlayBase;
			m_WeddingScrutinizeControlPly.TargetPlayer		= tempAllPlayBase;
			m_bShowBody										= true;
			// Starts the first random pair at once; later pairs come through the animation event
			// and Update.
			if (CoupleData.m_HasCouple)
			{
				PlayCoupleBodyAnimation						(true);
			}
		}
	}
	
	private void DestoryBodyCamera()
	{
		if (m_MainPlayer != null)
		{
			m_MainPlayer.DestroyUIRoleCamera				();
			m_ScrutinizeControlPlayer.TargetPlayer			= null;
			m_WeddingScrutinizeControlPly.TargetPlayer		= null;
		}
		if (m_CouplePlayer != null)
		{
			// The partner is moved to x = -15000 rather than destroyed.
			m_CouplePlayer.transform.position				= new Vector3(-15000f, 0f, 0f);
		}
	}
	
	/// <summary>
	/// Re-frames the existing camera with one of the two corner pairs; does nothing before the main
	/// player exists.
	/// </summary>
	public void RefreshCameraPos(bool isWeddingInfo)
	{
		if (m_MainPlayer != null)
		{
			if (isWeddingInfo)
			{
				m_MainPlayer.UpdateUIRoleCamera				(m_WeddingTransPlayerTL.position, m_WeddingTransPlayerBR.position, m_Camera, GameLayer.Player_UI_Secnod);
			}
			else
			{
				m_MainPlayer.UpdateUIRoleCamera				(m_TransPlayerTL.position, m_TransPlayerBR.position, m_Camera, GameLayer.Player_UI_Secnod);
			}
		}
	}
	
	private void DestoryFaceCamera()
	{
		if (m_MainPlayer != null)
		{
			m_MainPlayer.DestroyUICoupleFaceCamera			();
		}
	}
	
	// 清除数据
	private void ClearData()
	{
		// Flags are cleared first so that ShowLoading hides the sprite, and ShowPlayers is stopped
		// before the avatars are destroyed.
		m_bShowBody											= false;
		m_bInitAvatar										= false;
		m_bCreating											= false;
		m_eShowType											= ShowType.None;
		ShowLoading											();
		
		base.StopCoroutine									("ShowPlayers");
		
		m_nInterval											= 2f;
		m_bStartPlayBodyAni									= false;
		
		ClearAnimation										();
		
		// Returns the reserved position and stores what UnRegistModelPosition gives back.
		m_VecPlayerPosition									= ObjectPositionData.UnRegistModelPosition(m_VecPlayerPosition);
		if (m_MainPlayer != null)
		{
			m_MainPlayer.DestroyUIRoleCamera				();
			m_MainPlayer.IsToShow							= false;
			// The field is nulled before destruction, so code reading m_MainPlayer afterwards sees
			// null.
			PlayerBase tempPlayer							= m_MainPlayer;
			m_MainPlayer									= null;
			tempPlayer.CurrentStyle							= PlayerStyleType.None;
			tempPlayer.DestroyPlayerImmediate				();
			m_bCreateMainPlayer								= false;
		}
		
		if (m_CouplePlayer != null)
		{
			m_CouplePlayer.DestroyUIRoleCamera				();
			m_CouplePlayer.IsToShow							= false;
			PlayerBase tempPlayer							= m_CouplePlayer;
			m_CouplePlayer									= null;
			tempPlayer.DestroyPlayerImmediate				();
			tempPlayer.CurrentStyle							= PlayerStyleType.None;
		}
	}
	
	/// <summary>
	/// Releases both face animation names and every name in both lists; the lists themselves are
	/// kept, and only the shared count is reset to 0.
	/// </summary>
	private void ClearAnimation()
	{
		AnimationLoader.ReleaseSingleAnimation				(m_strBoyFaceAniName);
		AnimationLoader.ReleaseSingleAnimation				(m_strGirlFaceAniName);
		for (int i = 0; i < m_ListPlayerAniName.Count; i++)
		{
			AnimationLoader.ReleaseSingleAnimation			(m_ListPlayerAniName[i]);
		}
		for (int i = 0; i < m_ListCoupleAniName.Count; i++)
		{
			AnimationLoader.ReleaseSingleAnimation			(m_ListCoupleAniName[i]);
		}
		m_nPlayerAniCount									= 0;
	}
	
	// 脱掉衣服
	private IEnumerator TakeOffPlayer()
	{
		// Waits until ShowPlayers has finished so the avatars exist.
		while (m_bCreating)
		{
			yield return null;
		}
		DestoryBodyCamera									();
		
		// 手
		SetPlayerPartState									(m_MainPlayer, false);
		SetPlayerPartState									(m_CouplePlayer, false);
	}
	
	/// <summary>
	/// Toggles hands, shoulders, wing and hip; a null player is skipped, so a preview without a
	/// partner works.
	/// </summary>
	private void SetPlayerPartState(PlayerBase player, bool show)
	{
		if (player != null)
		{
			player.SetBodyPartState							(ItemCloth_Type.ItemCloth_Type_LeftHand, show);
			player.SetBodyPartState							(ItemCloth_Type.ItemCloth_Type_RightHand, show);
			player.SetBodyPartState							(ItemCloth_Type.ItemCloth_Type_Shoulders, show);
			player.SetBodyPartState							(ItemCloth_Type.ItemCloth_Type_Wing, show);
			player.SetBodyPartState							(ItemCloth_Type.ItemCloth_Type_Hip, show);
		}
	}
	
	// 恢复默认衣服
	private IEnumerator RevertPlayer()
	{
		while (m_bCreating)
		{
			yield return null;
		}
		
		// Mirror of TakeOffPlayer: the face camera is removed, the parts are shown again, and the
		// body camera is rebuilt.
		DestoryFaceCamera									();
		
		// 手
		SetPlayerPartState									(m_MainPlayer, true);
		SetPlayerPartState									(m_CouplePlayer, true);
		
		CreateBodyCamera									();
	}
	
	private IEnumerator ShowPlayers(PersonInfo coupleInfo)
	{
		// 先创建自己
		IEnumerator tempEtor								= null;
		// The main player is built once per show. Nested enumerators are stepped by hand here,
		// yielding one frame per step.
		if (!m_bCreateMainPlayer)
		{
			tempEtor										= ShowMainPlayer();
			while (tempEtor.MoveNext())
			{
				yield										return null;
			}
			
			m_bCreateMainPlayer								= true;
		}
		if (coupleInfo != null &&
			coupleInfo.m_nRoleId != 0)
		{
			// 创建伴侣
			tempEtor										= ShowCouplePlayer(coupleInfo);
			while (tempEtor.MoveNext())
			{
				yield										return null;
			}
			
			CoupleAni tempCoupleAni							= new CoupleAni();
			Sex_Type tempSexType							= GetPlayerSexType(m_MainPlayer);
			bool tempIsBoy									= tempSexType == Sex_Type.Male ? true : false;
			// Both lists take tempIsBoy first; the second argument is the sex of the list's own
			// avatar. Example: for a male main player the lists use (true, true, main, partner)
			// and (true, false, partner, main).
			m_ListPlayerAniName								= tempCoupleAni.GetListCoupleAni(tempIsBoy, tempIsBoy, m_MainPlayer, m_CouplePlayer);
			m_ListCoupleAniName								= tempCoupleAni.GetListCoupleAni(tempIsBoy, !tempIsBoy, m_CouplePlayer, m_MainPlayer);
			m_nPlayerAniCount								= Mathf.Min(m_ListPlayerAniName.Count, m_ListCoupleAniName.Count);
			// Animations are prepared only when both counts match; otherwise m_nPlayerAniCount
			// holds the smaller count.
			if (m_ListPlayerAniName.Count == m_ListCoupleAniName.Count)
			{
				tempEtor									= PrepareBodyAnimation(m_MainPlayer, m_ListPlayerAniName, tempIsBoy);
				while (tempEtor.MoveNext())
				{
					yield									return null;
				}
				tempSexType									= GetPlayerSexType(m_CouplePlayer);
				tempEtor									= PrepareBodyAnimation(m_CouplePlayer, m_ListCoupleAniName, !tempIsBoy);
				while (tempEtor.MoveNext())
				{
					yield									return null;
				}
			}
		}
		
		// If ShowAllBody already chose Body, the camera is left to its RevertPlayer coroutine,
		// which runs once m_bCreating turns false below.
		if (m_eShowType == ShowType.None)
		{
			m_eShowType										= ShowType.Body;
			CreateBodyCamera								();
		}
		m_bCreating											= false;
		ShowLoading											();
	}
	
	// 创建主玩家
	private IEnumerator ShowMainPlayer()
	{
		// Dressed copy of the local player; physics are created and the vehicle unloaded before it
		// is placed.
		m_MainPlayer										= PlayerManager.CopyLogicDress(CommonLogicData.MainPlayer, true);
		IEnumerator tempEtor								= m_MainPlayer.CreatePhysics(false);
		while (tempEtor.MoveNext())
		{
			yield											return null;
		}
		tempEtor											= m_MainPlayer.UnloadVehicleAsync(false);
		while (tempEtor.MoveNext())
		{
			yield											return null;
		}
		m_MainPlayer.transform.position						= m_VecPlayerPosition;
		m_MainPlayer.CurrentStyle							= PlayerStyleType.World;
		m_MainPlayer.ChangeCurrentLayer						(GameLayer.Player_UI_Secnod, GameLayer.Player);
		ResetRoleSize										(m_MainPlayer);
		ChildManager.CreatNewChild							(m_MainPlayer);
	}
	
	// 创建情侣
	private IEnumerator ShowCouplePlayer(PersonInfo coupleInfo)
	{
		BriefAttr tempAttr									= new BriefAttr();
		tempAttr.m_strRoleName								= coupleInfo.m_roleName;
		// The sex byte is compared with Male; any other value gives a girl.
		tempAttr.m_bIsBoy									= coupleInfo.m_cSex == (byte)Sex_Type.Male;
		tempAttr.m_nSkinColor								= coupleInfo.m_cSkin;
		tempAttr.m_nRoleID									= coupleInfo.m_nRoleId;
		m_CouplePlayer										= PlayerManager.CreateLogic(tempAttr, true, coupleInfo.m_ItemPacket, coupleInfo.m_GenePacket, false);
		m_CouplePlayer.IgnoreSync							= true;
		IEnumerator tempEtor								= m_CouplePlayer.CreatePhysics(false);
		while (tempEtor.MoveNext())
		{
			yield											return null;
		}
		if (m_CouplePlayer != null)
		{
			m_CouplePlayer.transform.position				= m_VecPlayerPosition;
			m_CouplePlayer.CurrentStyle						= PlayerStyleType.World;
			m_CouplePlayer.ChangeCurrentLayer				(GameLayer.Player_UI_Secnod, GameLayer.Player);
			m_CouplePlayer.EnableLightProb					(false);
			ResetRoleSize									(m_CouplePlayer);
			ChildManager.CreatNewChild						(m_CouplePlayer);
		}
	}
	
	// 准备静态表情动画
	private IEnumerator PrepareFaceAnimation(PlayerBase player)
	{
		if (player != null)
		{
			string tempAniName								= string.Empty;
			Sex_Type tempSexType							= GetPlayerSexType(player);
			if (tempSexType == Sex_Type.Male)
			{
				tempAniName									= m_strBoyFaceAniName;
			}
			else
			{
				tempAniName									= m_strGirlFaceAniName;
			}
			PlayerWorldStyle tempStyle						= player.RoleStyle as PlayerWorldStyle;
			if (tempStyle != null)
			{
				IEnumerator tempEtor						= tempStyle.PrepareCoupleAnimation(tempAniName);
				while (tempEtor.MoveNext())
				{
					yield									return null;
				}
			}
			else
			{
				Debug.LogError								("PlayerWorldStyle can not be null.");
			}
		}
	}
	
	/// <summary>
	/// Hands the whole list to the world style together with this component's GameObject, and logs
	/// an error if the style is not a PlayerWorldStyle.
	/// </summary>
	private IEnumerator PrepareBodyAnimation(PlayerBase player, List<string> listAni, bool isBoy)
	{
		if (player != null)
		{
			PlayerWorldStyle tempStyle						= player.RoleStyle as PlayerWorldStyle;
			if (tempStyle != null)
			{
				IEnumerator tempEtor						= tempStyle.PrepareCoupleAnimation(isBoy, gameObject, listAni);
				while (tempEtor.MoveNext())
				{
					yield									return null;
				}
			}
			else
			{
				Debug.LogError								("PlayerWorldStyle can not be null.");
			}
		}
	}
	
	private void PlayCoupleBodyAnimation(bool play)
	{
		if (play && m_bShowBody)
		{
			// Random.Range excludes its upper bound: with a count of 3 the index is 0, 1 or 2, and
			// the same index keeps the two animations paired.
			int nIdx										= Random.Range(0, m_nPlayerAniCount);
			string tempPlayerAni							= m_ListPlayerAniName[nIdx];
			string tempCoupleAni							= m_ListCoupleAniName[nIdx];
			PlayAnimation									(m_MainPlayer, tempPlayerAni);
			PlayAnimation									(m_CouplePlayer, tempCoupleAni);
		}
	}
	
	private void PlayAnimation(PlayerBase player, string ani)
	{
		if (player != null)
		{
			PlayerWorldStyle tempStyle						= player.RoleStyle as PlayerWorldStyle;
			if (tempStyle != null)
			{
				tempStyle.PlaySingleAnimation				(ani);
			}
		}
		else
		{
			// A missing avatar stops the animation cycle.
			m_nInterval										= 2f;
			m_bStartPlayBodyAni								= false;
		}
	}
	
	private void ResetRoleSize(PlayerBase player)
	{
		Sex_Type tempType									= GetPlayerSexType(player);
		Vector3 tempScl										= Vector3.one;
		if (tempType == Sex_Type.Male)
		{
			// Male avatars are scaled by 1.058 on every axis; all others keep unit scale.
			tempScl											= Vector3.one * 1.058f;
		}
		player.transform.localScale							= tempScl;
	}
	
	private Sex_Type GetPlayerSexType(PlayerBase player)
	{
		// Normally follows IsBoy. When the couple record has a non-zero m_nSmallRoleId, that role
		// is Female and everyone else Male; for example, a player whose RoleID equals
		// m_nSmallRoleId is Female even when IsBoy is true.
		Sex_Type tempType									= player.RoleAttr.IsBoy ? Sex_Type.Male : Sex_Type.Female;
		if (CoupleData.m_HasCouple)
		{
			CoupleInfo tempInfo								= CoupleData.m_MyCoupleInfo;
			if (tempInfo != null &&
			    tempInfo.m_nSmallRoleId != 0)
			{
				if (tempInfo.m_nSmallRoleId == player.RoleAttr.RoleID)
				{
					tempType								= Sex_Type.Female;
				}
				else
				{
					tempType								= Sex_Type.Male;
				}
			}
		}
		return												tempType;
	}
	
	/// <summary>
	/// When the body view is up, this restarts the 2-second countdown that Update watches.
	/// </summary>
	private void PlayAinmationEvent(AnimationEvent aEvent)
	{
		if (m_bShowBody)
		{
			m_nInterval										= 2f;
			m_bStartPlayBodyAni								= true;
		}
	}
	
	// 显示读取中标签
	private void ShowLoading()
	{
		// The sprite is shown while creating in None or Body view and hidden in Face view or when
		// idle; a missing sprite is tolerated.
		if (m_bCreating)
		{
			if (m_eShowType == ShowType.None ||
				m_eShowType == ShowType.Body)
			{
                if (m_SpriteLoading != null)
                {
                    m_SpriteLoading.gameObject.SetActive(true);
                }
			}
			else if (m_eShowType == ShowType.Face)
			{
                if (m_SpriteLoading != null)
                {
                    m_SpriteLoading.gameObject.SetActive(false);
                }
			}
		}
		else
		{
            if (m_SpriteLoading != null)
            {
                m_SpriteLoading.gameObject.SetActive(false);
            }
		}
	}

	/// <summary>
	/// Shows or hides the UI role cameras of both avatars in answer to the wedding ring preview
	/// event.
	/// </summary>
	private void OnHandlePlayer(bool enabled)
	{
		if (m_MainPlayer != null)
		{
			UIUtils.SetActive(m_MainPlayer.UIRoleCamera,true == enabled ? true : false);
		}
		if (m_CouplePlayer != null)
		{
			UIUtils.SetActive(m_CouplePlayer.UIRoleCamera,true == enabled ? true : false);
		}
	}
}
