/*
 * Scene-switch steps for the studio. It names the scene to load, clears other scenes' animations
 * before loading the studio set, and adds a StudioScene component to the current scene object. It
 * then creates players, then NPCs, and opens the studio interior UI. Each loader is stepped one
 * frame per step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Studio;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Loader;

public class StudioSceneSwitch : SceneSwitchBase
{
	public StudioSceneSwitch()
	{
	}

	public override bool IsCreatingScene
	{
		set
		{
			// This property has only a setter; the flag is written into StudioData.
			StudioData.m_IsCreatingStudio = value;
		}
	}

	public override string SceneName
	{
		get
		{
			return "bj";
		}
	}

	public override IEnumerator LoadSceneAnimation()
	{
		AnimationLoader.ClearRoomSceneAnimation();
		AnimationLoader.ClearStageSceneAnimation();
		AnimationLoader.ClearGuideSceneAnimation();
		AnimationLoader.ClearWeddingOutSceneAnimation();
		IEnumerator itor = AnimationLoader.LoadStudioSceneAnimation();
		while (itor.MoveNext())
		{
			yield return null;
		}
	}
	
	public override IScenceType AddComponent()
	{
		IScenceType scenceType = null;
		if (CSceneBehaviour.Current != null)
		{
			// Returns null when there is no current scene behaviour to attach the component to.
			scenceType = CSceneBehaviour.Current.gameObject.AddComponent<StudioScene>();
		}
		return scenceType;
	}

	public override IEnumerator CreateScenePlayer()
	{
		IEnumerator itor = StudioData.CreateStudioPlayer();
		while (itor.MoveNext())
		{
			yield return null;
		}

		itor = StudioData.CreateStudioNPC();
		while (itor.MoveNext())
		{
			yield return null;
		}
	}

	public override IEnumerator PrepareUIAndData()
	{
        IEnumerator itor = UIMgr.ShowUIAsync(UIFlag.ui_studio_interior, null);
		while (itor.MoveNext())
		{
			yield return null;
		}
	}
}
