/*
 * Drives a player's animations and movement helper in the amusement scene. OnAwake builds the
 * AmusementMoving helper, adds the drag script and fills one animation parameter slot per
 * AnimType, and BeRemoved tears all of that down. Scene and action clips are played by name, while
 * behaviour clips are played through an AmuseAniEventParam. PlayAnimation stops the previous clip
 * of that kind, records the new name and starts the AddAnimation coroutine by string; that
 * coroutine loads the clip over several frames, then adds it to OwnerAni and cross-fades to it.
 * Scene and action clips share the m_ActionAniName slot, so starting one replaces the other.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;

/// <summary>
/// Describes one behaviour animation: the clip name, plus the wrap mode and duration that
/// AddAnimation passes into a ModeLayerTimeParam and compares against the clip length.
/// </summary>
public class AmuseAniEventParam{
	public float m_Duration;
	public string m_AniName = string.Empty;
	public WrapMode m_WrapMode;
}

public class PlayerAmusementStyle : PlayerStyle
{
	//表情\行为\场景动作动画参数  related to stateParams
	private AnimStateParam[] stateParams;
	//胶囊碰撞器
	private CapsuleCollider m_CapsuleCollider;

	//当前移动方式 for moving
	private AmusementMoving move;
	// Current playing action ani.
	private string m_ActionAniName = string.Empty;
	// Current playing behaviour ani. 
	private string m_BehaviourAniName = string.Empty;

	public PlayerAmusementStyle()
	{
	}
	
	public override bool CanMove{
		get{
			return true;
		}
	}
	
	public override PlayerStyleType StyleType
	{
		get
		{
			return PlayerStyleType.Amusement;
		}
	}
	
	protected override bool IsExistAni
	{
		get
		{
			return AnimationLoader.WeddingAniExist;
		}
	}


	#region 生命周期
	// Use this for initialization
	public override void OnAwake ()
	{
		// Only built when null, so a style whose BeRemoved cleared move gets a fresh helper on its
		// next OnAwake.
		if(move == null){
			move = new AmusementMoving();
		}

		base.OnAwake();
		// 添加可拖拽脚本
		AddDragScript();
		InitAnimState();
	}

	//初始化自身动画参数
	void InitAnimState(){
		// The array is indexed by casting AnimType to byte, so the Scene, Action and Behaivour
		// values must lie in 0..2.
		stateParams = new AnimStateParam[3];
		stateParams[(byte)AnimType.Scene] =  new ModeLayerWeightParam(WrapMode.Once, 3, 1);
		stateParams[(byte)AnimType.Action] = new ModeLayerParam(WrapMode.Loop, 3);
		//行为动画每次播放前会重新创建，因此初始化参数仅作赋值作用
		stateParams[(byte)AnimType.Behaivour] = new ModeLayerTimeParam();
		
	}

	// 清除自身动画参数
	void ClearAnimState(){
		if(stateParams != null){
			stateParams[(byte)AnimType.Scene] = null;
			stateParams[(byte)AnimType.Action] = null;
			stateParams[(byte)AnimType.Behaivour] = null;
			stateParams = null;
		}
	}

	// 添加可拖拽模型脚本
	public void AddDragScript()
	{
		if(null != move)
			move.AddDragScript(OwnerPlayer);
	}

	/// <summary>
	/// 移除自身时执行按类型重组移除，避免游乐场内部复杂的逻辑
	/// </summary>
	public override void BeRemoved ()
	{
		// Base teardown runs first, then both stored clips are released before their names are
		// nulled below; action removal also covers a scene clip, because both share
		// m_ActionAniName.
		base.BeRemoved();
		RemoveActionAnimation();
		RemoveBehaviourAnimation();
		
		RemoveDragScript();
		ClearAnimState();
		m_ActionAniName = null;
		m_BehaviourAniName = null;
		// After this, AddMovingScript, SwithPhotoMode, SetKinematic and ShowPlayer use move
		// without a null check, so OnAwake must run again before they are called.
		move = null;
	}
	#endregion

	public override void AddMovingScript ()
	{
		move.AddMovingScript(OwnerPlayer, SceneMove.Amusement);
	}

	public override void RemoveMovingScript ()
	{
		if(null != move)
			move.RemoveMovingScript();
	}
	// Be carried into photo mode.
	public void SwithPhotoMode(bool isShow){
		move.SwithPhotoMode(isShow);
	}
	
	// Show the player and play standing null animation.
	void ShowPlayer(){
		move.ShowPlayer();

		if(OwnerPlayer != null)
		{
			OwnerPlayer.IsToShow = true;
		}

		// Stand is played through the base style's move animations, not through the AnimType
		// slots.
		PlayMoveAnimation(AniMoveState.Stand);
	}
	
	// Hide the player for the scene ani.
	void HidePlayer(){
		move.HidePlayer();
		if(OwnerPlayer != null)
		{
			OwnerPlayer.IsToShow = false;
		}
	}

	public void PlaySceneAnimation(string aniName)
	{
		PlayAnimation(AnimType.Scene, aniName);
	}
	
	void StopSceneAnimation()
	{
		StopAnimation(AnimType.Scene);
	}

	/// <summary>
	/// 播放自身动作
	/// </summary>
	/// <param name="aniName">Ani name.</param>
	protected void PlayActionAnimation(string aniName)
	{
		PlayAnimation(AnimType.Action, aniName);
	}
	
	/// <summary>
	/// 停止自身动作
	/// </summary>
	protected void StopActionAnimation()
	{
		StopAnimation(AnimType.Action);
	}

	void PlayBehaviourAnimation(AmuseAniEventParam param)
	{
		PlayAnimation(AnimType.Behaivour, param);
	}
	
	void StopBehaviourAnimation()
	{
		// Undoes the move.HidePlayer call that PlayAnimation makes when a behaviour clip starts.
		move.ShowPlayer();
		StopAnimation(AnimType.Behaivour);
	}
	
	public override void RemoveWalkAnimation()
	{
		base.RemoveWalkAnimation();
		if(null != OwnerAni ){
			OwnerAni.DestroyClip(AniMoveState.Walk);
			OwnerAni.DestroyClip(AniMoveState.Run);
		}
	}

	public void SetKinematic(bool isKinematic){
		move.SetKinematic(isKinematic);
	}

	#region 添加人物动画

	/// <summary>
	/// 添加场景动画
	/// </summary>
	IEnumerator AddSceneAnimation(string aniName)
	{
		IEnumerator itor = AddAnimation(AnimType.Scene, aniName);
		
		// The inner loader is advanced one MoveNext per frame; the values it yields are not
		// forwarded, so any nested wait becomes a single-frame step.
		while (itor.MoveNext())
		{
			yield return null;
		}
	}

	/// <summary>
	/// 添加自身动画
	/// </summary>
	/// <param name="aniName">Ani name.</param>
	IEnumerator AddActionAnimation(string aniName)
	{
		IEnumerator itor = AddAnimation(AnimType.Action, aniName);
		
		while (itor.MoveNext())
		{
			yield return null;
		}
	}

	IEnumerator AddBehaviourAnimation(AmuseAniEventParam param)
	{
		IEnumerator itor = AddAnimation(AnimType.Behaivour, param);
		
		while (itor.MoveNext())
		{
			yield return null;
		}	
	}
	#endregion

	#region  移除人物动画
	/// <summary>
	/// 移除自身动画
	/// </summary>
	private void RemoveActionAnimation()
	{
		RemoveAnimation(AnimType.Action);
	}
	
	/// <summary>
	/// 移除行为动画 
	/// </summary>
	private void RemoveBehaviourAnimation()
	{
		RemoveAnimation(AnimType.Behaivour);
	}
	#endregion

	// Play ani via ani name.
	void PlayAnimation(AnimType type, object param)
	{
		string aniName = null;
		AmuseAniEventParam animParam = null;
		if(type == AnimType.Scene || type == AnimType.Action)
		{
			aniName = (string)param;
		}else {
			animParam = (AmuseAniEventParam)param;
			aniName = animParam.m_AniName;
		}
		// The name is compared with m_ActionAniName for every type, so requesting the clip already
		// held in that slot does nothing; a null or empty name also does nothing.
		if(!string.IsNullOrEmpty(aniName) && !aniName.Equals(m_ActionAniName))
		{
			// Releases the current clip of this kind and stops every running AddAnimation
			// coroutine, since all of them are started under that name.
			StopAnimation(type);

			object[] paramData = new object[2];
			paramData[0] = type;
			if(type != AnimType.Behaivour)
			{
				m_ActionAniName = aniName;
				paramData[1] = aniName;
			}
			else
			{
				// Behaviour clips hide the moving helper's player until StopBehaviourAnimation
				// shows it again.
				move.HidePlayer();
				m_BehaviourAniName = aniName;
				paramData[1] = animParam;
			}

			// Started by name so that StopAnimation can cancel it with StopCoroutine; Unity passes
			// paramData as the single argument, which selects the object[] overload.
			StartCoroutine("AddAnimation", paramData);
		}
	}

	// Add animation coroutine wrapper.
	IEnumerator AddAnimation(object[] params1)
	{
		IEnumerator itor = AddAnimation((AnimType)params1[0], params1[1]);
		while (itor.MoveNext())
		{
			yield return null;
		}
	}
	
	// Add animation coroutine impl.
	IEnumerator AddAnimation(AnimType type, object param)
	{
		AmuseAniEventParam animParam = null;
		string aniName;
		if(type != AnimType.Behaivour)
		{
			aniName = (string)param;
		}else {
			animParam = (AmuseAniEventParam)param;
			aniName = animParam.m_AniName;
		}

		// Loading is spread over frames, and OwnerAni is checked only after it finishes.
		IEnumerator itor = AnimationLoader.LoadSingleAnimation(aniName);
		while (itor.MoveNext())
		{
			yield return null;
		}

		if(null != OwnerAni)
		{
			if(type != AnimType.Behaivour)
			{
				OwnerAni.AddClip(AnimationLoader.GetAnimationClip(aniName), aniName, stateParams[(byte)type]);
				OwnerAni.CrossFade(aniName);
			}
			else 
			{
				// The behaviour slot is rebuilt on each play with the event's wrap mode and
				// duration, replacing the placeholder set in InitAnimState.
				stateParams[(byte)type] = new ModeLayerTimeParam(animParam.m_WrapMode, 3, animParam.m_Duration);
				AnimationState aniState = OwnerAni.AddClip(AnimationLoader.GetAnimationClip(aniName), aniName, stateParams[(byte)type]);
				// Cross-fades only when the requested duration is shorter than the clip: with a
				// 2-second clip, a duration of 1.5 plays and 2.5 does not; a null state also skips
				// it.
				if(null != aniState && animParam.m_Duration < aniState.length)
				{
					OwnerAni.CrossFade(aniName);
				}
			}
		}
	}
	
	// Stop ani.
	void StopAnimation(AnimType type)
	{
		// Cancels any pending load, whatever its type.
		StopCoroutine("AddAnimation");
		
		string aniName = null;
		// Scene and Action read the same slot, so stopping either stops whichever of them is held.
		if(type == AnimType.Scene || type == AnimType.Action)
		{
			aniName = m_ActionAniName;
		}else {
			aniName = m_BehaviourAniName;
		}
		if(!string.IsNullOrEmpty(aniName))
		{
			if(null != OwnerAni)
			{
				OwnerAni.DestroyClip(aniName);
			}
			
			// Pairs with the LoadSingleAnimation call that AddAnimation makes for this name.
			AnimationLoader.ReleaseSingleAnimation(aniName);
			
			if(type == AnimType.Behaivour)
				m_BehaviourAniName = null;
			else
				m_ActionAniName = null;
		}
	}

	// Remove ani.
	void RemoveAnimation(AnimType type)
	{
		// Unlike StopAnimation, this leaves the stored name and any running coroutine untouched;
		// BeRemoved clears the names itself.
		string aniName = null;
		if(type == AnimType.Behaivour)
		{
			aniName = m_BehaviourAniName;
		}else {
			aniName = m_ActionAniName;
		}
		
		if(!string.IsNullOrEmpty(aniName))
		{
			if(null != OwnerAni)
			{
				OwnerAni.DestroyClip(aniName);
			}
			
			AnimationLoader.ReleaseSingleAnimation(aniName);
		} 
	}

	void RemoveDragScript()
	{
		// Guarded like AddDragScript and RemoveMovingScript, so it does nothing when move is null.
		if(null != move)
			move.RemoveDragScript();
	}
	
}
