/*
 * Runs one two-player interaction animation between an inviter and an invitee, then restores both
 * players. The constructor looks up the action data and starts LoadInteractAni at once, unless
 * either player has a vehicle; in that case it waits for OnSyncVehicle. Loading moves the invitee
 * onto the inviter, sets both to scale 1, unloads wings, switches both players to the interaction
 * style, loads any voice and plays both clips. OnUpdate then counts down the longer clip, starts
 * RevertInitStatus and reports to the end callback.
 */
using System.Collections;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Amusement;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.MediaPlayer;
using PrideLor.Client.Network.Medal;
using PrideLor.Client.Network.Vehicle;

public class InteractInfo
{
	MonoBehaviour m_Mono;
	public PlayerBase m_InviterPlayer;
	public PlayerBase m_BeInviterPlayer;

	CAmusementInteractionInfo m_InteractInfo;

	CoroutineHelper<Callback> m_CoroutineRevertInitStatus = null;
	CoroutineHelper m_CoroutineLoadInteractAni = null;
	/// <summary>
	/// Seconds left of the longer of the two clips, counted down by OnUpdate while
	/// m_IsPlayingAnimation is set.
	/// </summary>
	float m_AnimationLength = 0f;
	bool m_IsPlayingAnimation = false;

	GlobMusicCtrl m_MusicCtrl = null;

	Callback<InteractInfo> m_AniPlayEndCallback;

	/// <summary>
	/// When false, RevertInitStatus skips the callback that was passed to OnUpdate.
	/// </summary>
	bool m_IsNeedSendAniEnd = false;
	/// <summary>
	/// Set while a vehicle must go before loading. OnSyncVehicle clears it and starts the load
	/// once.
	/// </summary>
	bool m_IsWaitCancleVehicle = false;

	/// <summary>
	/// The style that each player is put back to afterwards.
	/// </summary>
	PlayerStyleType m_PlayerStyleType;

	public InteractInfo(MonoBehaviour mbh, PlayerBase inviterRole, PlayerBase beInviterRole, byte actionId, bool isNeedSendAniEnd, Callback<InteractInfo> cb, PlayerStyleType stypeType) {
		m_Mono = mbh;
		m_InviterPlayer = inviterRole;
		m_BeInviterPlayer = beInviterRole;

		m_IsNeedSendAniEnd = isNeedSendAniEnd;

		m_AniPlayEndCallback = cb;

		m_PlayerStyleType = stypeType;

		m_InteractInfo = AmusementMgr.GetAmusementInteractInfoByID (actionId);

		if(CommonLogic.IsPlayerHasVehicle (m_InviterPlayer) || CommonLogic.IsPlayerHasVehicle (m_BeInviterPlayer)) {
			m_IsWaitCancleVehicle = true;
		}else {
			m_IsWaitCancleVehicle = false;
			CoroutineLoadInteractAni.StartCoroutine (true);
		}
	}

	/// <summary>
	/// The invitee's position and rotation from before it was moved onto the inviter, restored in
	/// RevertInitStatus.
	/// </summary>
	Vector3 m_CachedInteractPosition = Vector3.zero;
	Quaternion m_CachedInteractRotation = Quaternion.identity;

	/// <summary>
	/// Both coroutine helpers are created on first use and run on m_Mono.
	/// </summary>
	CoroutineHelper CoroutineLoadInteractAni{
		get {
			if(m_CoroutineLoadInteractAni == null) {
				m_CoroutineLoadInteractAni = new CoroutineHelper(m_Mono,LoadInteractAni);
			}
			return m_CoroutineLoadInteractAni;
		}
	}

	CoroutineHelper<Callback> CoroutineRevertInitStatus {
		get {
			if(m_CoroutineRevertInitStatus == null) {
				m_CoroutineRevertInitStatus = new CoroutineHelper<Callback>(m_Mono,RevertInitStatus);
			}
			return m_CoroutineRevertInitStatus;
		}
	}

	GlobMusicCtrl MusicCtrl {
		get {
			if( m_MusicCtrl == null) {
				// The music controller is added as a component to the host's game object on first
				// access.
				m_MusicCtrl = m_Mono.gameObject.AddComponent<GlobMusicCtrl>();
			}
			return m_MusicCtrl;
		}
	}

	public void OnUpdate(float deltaTime, Callback callback)
	{
		if(m_IsPlayingAnimation) {
			m_AnimationLength -= deltaTime;
			if(m_AnimationLength <= 0) {
				m_IsPlayingAnimation = false;
				// Reverting starts once, when the countdown crosses zero. A 2.5 s clip with 1 s
				// updates reaches -0.5 on the third update and triggers it.
				CoroutineRevertInitStatus.StartCoroutine (callback, true);
				if(m_AniPlayEndCallback != null) {
					m_AniPlayEndCallback(this);
				}
			}
		}
	}

	public void OnSyncVehicle(GameMsg_S2C_SyncPlayerVehicleState msg)
	{
		// Any non-null sync message ends the wait, whatever state it carries. Later messages do
		// nothing because the flag is already cleared.
		if (msg != null && m_IsWaitCancleVehicle) {
			m_IsWaitCancleVehicle = false;
			CoroutineLoadInteractAni.StartCoroutine (true);
		}
	}

	bool IsPlayerHasVehicle(PlayerBase player) {
		bool isHasVehicle = player != null && player.RoleStyle != null && player.RoleStyle.HasVehicle;
		return isHasVehicle;
	}

	IEnumerator LoadInteractAni() {
		IEnumerator itor = null;
		if(m_InteractInfo != null) {
			if(m_BeInviterPlayer != null && m_InviterPlayer != null) {
				// The invitee's transform is saved before it takes the inviter's position and
				// rotation, so both players animate from the same spot.
				m_CachedInteractPosition = m_BeInviterPlayer.cachedTransform.position;
				m_CachedInteractRotation = m_BeInviterPlayer.cachedTransform.rotation;
				ResetPlayerTransform( m_BeInviterPlayer, m_InviterPlayer.cachedTransform.position, m_InviterPlayer.cachedTransform.rotation);
			}

			string inviterAni = m_InteractInfo.m_strAnimationNameSend;
			string beInviterAni = m_InteractInfo.m_strAnimationNameReceive;
			
			string effectSend = m_InteractInfo.m_strEffectSend;
			string effectReceive = m_InteractInfo.m_strEffectReceive;

			//统一大小，卸载翅膀
			ChangeBodySizeScale(m_InviterPlayer, true);
			ChangeBodySizeScale(m_BeInviterPlayer, true);

			// Each nested enumerator is stepped by hand, one frame per step, so the steps run
			// strictly in order. Any value an inner routine yields is treated as a one-frame wait.
			itor = UnLoadWing (m_InviterPlayer);
			while(itor.MoveNext()) {
				yield return null;
			}

			itor = UnLoadWing (m_BeInviterPlayer);
			while(itor.MoveNext()) {
				yield return null;
			}
			
			////挂载动画
			PlayerInteractionStyle mainStyle = null;
			// The lambda captures the style so that playback below can reach it after preparation
			// finishes.
			itor = ChangePlayerStyle(m_InviterPlayer, inviterAni, effectSend, (PlayerInteractionStyle style)=>{
				mainStyle = style; 
			} );
			
			while(itor.MoveNext()) {
				yield return null;
			}
			
			PlayerInteractionStyle otherStyle = null;
			itor = ChangePlayerStyle(m_BeInviterPlayer, beInviterAni, effectReceive, (PlayerInteractionStyle style)=>{
				otherStyle = style; 
			} ); 
			
			while(itor.MoveNext()) {
				yield return null;
			}
			
			if( MusicCtrl != null && !string.IsNullOrEmpty( m_InteractInfo.m_strVoice)) {
				MusicCtrl.LoadMusic( m_InteractInfo.m_strVoice );
				
				// Waits frame by frame until the voice has loaded, before any clip starts.
				while(! MusicCtrl.IsLoadFinish) {
					yield return null;
				}
			}

			//开始播放
			if(mainStyle != null && mainStyle.OwnerAni != null) {
				AnimationClip clip = mainStyle.OwnerAni.GetClip( inviterAni);
				if(clip != null) {
					m_AnimationLength = clip.length;
					mainStyle.PlayAnimationWithEffect(inviterAni, effectSend);
				}
			}
			
			if(otherStyle != null && otherStyle.OwnerAni != null) {
				AnimationClip aniClip = otherStyle.OwnerAni.GetClip(beInviterAni);
				if(aniClip != null) {
					// m_AnimationLength ends up as the longer clip: with a 3 s send clip and a 4 s
					// receive clip it becomes 4.
					if(aniClip.length > m_AnimationLength) {
						m_AnimationLength = aniClip.length;
					}
					otherStyle.PlayAnimationWithEffect(beInviterAni, effectReceive);
				}
			}

			// Set even if neither clip was found. In that case the length stays at its previous
			// value (0 on first use), and the next OnUpdate ends the interaction at once.
			m_IsPlayingAnimation = true;

			if( MusicCtrl != null && !string.IsNullOrEmpty( m_InteractInfo.m_strVoice )) {
				MusicCtrl.PlayMusicAfterLoad( OnFinishPlayAni);
				// Background media volume drops to 0.03 while the voice plays, and OnFinishPlayAni
				// restores it to 1.
				MediaPlayerMgr.SetVolume(0.03f);
			}
		}
	}

	void ResetPlayerTransform(PlayerBase player, Vector3 pos, Quaternion rot) {
		if(player != null) {
			player.cachedTransform.position = pos;
			player.cachedTransform.rotation = rot;
		}
	}

	IEnumerator UnLoadWing(PlayerBase player) {
		if( player != null) {
			IEnumerator itor = null;
			itor = player.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_Wing);

			while( itor.MoveNext()) {
				yield return null;
			}
			
		}
	}
	
	IEnumerator ChangePlayerStyle(PlayerBase player, string clipName, string effectName, Callback<PlayerInteractionStyle> cb) {
		IEnumerator itor = null;
		
		if(player != null) {
			player.CurrentStyle = PlayerStyleType.None;
			
			PlayerInteractionStyle style = null;
			
			player.CurrentStyle = PlayerStyleType.Interaction;
			// This explicit cast throws if RoleStyle is another style type; it gives null only
			// when RoleStyle is null.
			style = (PlayerInteractionStyle)(object)player.RoleStyle;
			
			if( style != null) {
				if( cb != null) {
					// The style is handed back before preparation, so the caller holds it even
					// while loading continues.
					cb(style);
				}
				itor = style.PrepareAnimationWithEffect(clipName, effectName, false);
				
				while(itor.MoveNext()) {
					yield return null;
				}
				
			}else {
				Debug.LogError("PlayerInteractionStyle can't get at player");
			}
		}
	}

	//置为初始状态
	IEnumerator RevertInitStatus(Callback callback)
	{
		IEnumerator itor = null;

		// Order: the invitee is moved back, each player is restored in turn, sex-based scale is
		// reapplied, the voice is released, the callback is raised, and both player references are
		// cleared.
		ResetPlayerTransform( m_BeInviterPlayer, m_CachedInteractPosition, m_CachedInteractRotation);
		itor = ResetPlayerStatus( m_InviterPlayer);
		while( itor.MoveNext())
		{
			yield return null;
		}
		
		itor = ResetPlayerStatus( m_BeInviterPlayer);
		while( itor.MoveNext()) {
			yield return null;
		}

		ChangeBodySizeScale(m_InviterPlayer, false);
		ChangeBodySizeScale(m_BeInviterPlayer, false);
	

		MusicCtrl.ReleaseMusic();

		if( m_IsNeedSendAniEnd && callback != null) {
			callback();
		}

		m_IsPlayingAnimation = false;
		// After clearing, a second run finds null players and skips their restoration.
		m_InviterPlayer = null;
		m_BeInviterPlayer = null;
	}

	IEnumerator ResetPlayerStatus(PlayerBase player) {
		IEnumerator itor = null;
		
		if(player != null) {
			itor = RevertPlayer( player);
			while(itor.MoveNext()) {
				yield return null;
			}

			RevertPlayerStyle( player);
		}
	}

	IEnumerator RevertPlayer(PlayerBase player) {
		if(player != null) {
			IEnumerator itor = player.ReverBodyToNormalImageAsync();
			while( itor.MoveNext()) {
	            yield return null;
			}
            itor = player.RevertEffectAsync(false);
			while( itor.MoveNext())
			{
				yield return null;
			}

			itor = player.RevertClothEffectAsync();
			while( itor.MoveNext()) {
				yield return null;
			}

			itor = player.RevertVehicleAsync();
			while( itor.MoveNext()) {
				yield return null;
			}
		}
	}

	void RevertPlayerStyle(PlayerBase player) {
		if( player != null && player.CurrentStyle != m_PlayerStyleType) {
			player.CurrentStyle = m_PlayerStyleType;
		}
	}

	void ChangeBodySizeScale(PlayerBase player, bool ignoreSex) {
		if (player != null) {
			float fScale = 1f;
			// With ignoreSex false, boys get scale 1.058 and everyone else 1. With ignoreSex true,
			// everyone gets 1.
			if (!ignoreSex && player.RoleAttr != null && player.RoleAttr.IsBoy) {
				fScale = 1.058f;
			}
			player.ChangeBodySizeScale (fScale);
		}
	}

	void OnFinishPlayAni() {
		MediaPlayerMgr.SetVolume (1f);
	}
}
