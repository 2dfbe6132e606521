using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.DanceGroup;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Loading;

public class DanceGroup_BigMamaStoryCtrl : MonoBehaviour
{
	#region define

	[SerializeField]
	UILabel m_LabelName;

	[SerializeField]
	UILabel m_LabelContent;

	[SerializeField]
	UISprite m_SpriteBlock;

	[SerializeField]
	Camera m_ShowCamera;

	[SerializeField]
	Transform m_TransNpcTL;

	[SerializeField]
	Transform m_TransNpcBR;

	[SerializeField]
	Transform m_TransPlayerTL;

	[SerializeField]
	Transform m_TransPlayerBR;

	public delegate void FinishStoryCallback();
	private FinishStoryCallback m_CallBack;

	/// <summary>
	/// Story models keyed by speaker ID, 0 being the player copy; PrepareNpc fills it and
	/// DestroyNpc empties it.
	/// </summary>
	private Dictionary<byte, PlayerBase> m_DicNpcPlayer = new Dictionary<byte, PlayerBase>();
	BigMamaStoryData m_StoryData;
	PlayerBase m_curNpcPlayer;
	/// <summary>
	/// True while PrepareNpc has the loading screen up, so ClearStory can hide it if loading is cut
	/// short.
	/// </summary>
	bool m_bNpcLoadingShown = false;

	/// <summary>
	/// Line count and current line; SetLine ends the story once the index leaves 0..m_nMaxLine-1.
	/// </summary>
	int m_nMaxLine;
	int m_nLineIndex;

	#endregion

	#region 重载

	public void InitStory(BigMamaStoryData storyData, FinishStoryCallback callBack)
	{
		if (storyData != null)
		{
			m_StoryData = storyData;
			m_CallBack = callBack; 
			m_SpriteBlock.gameObject.SetActive(true);
			StartCoroutine(PrepareNpc());
		}
	}

	/// <summary>
	/// Loads no models, so the speakers must already be in m_DicNpcPlayer from an earlier
	/// InitStory.
	/// </summary>
	public void SetNewStory(BigMamaStoryData storyData, FinishStoryCallback callBack)
	{
		if (storyData != null)
		{
			m_StoryData = storyData;
			m_CallBack = callBack;
			m_SpriteBlock.gameObject.SetActive(true);
			PrepareLine();
		}
	}

	public void ClearStory()
	{
		// Stops PrepareNpc if it is still running, so no model is added after the dictionary is
		// cleared; the loading it showed is hidden here.
		StopAllCoroutines();
		if (m_bNpcLoadingShown)
		{
			m_bNpcLoadingShown = false;
			LoadingMgr.ShowLoading(false);
		}
		m_SpriteBlock.gameObject.SetActive(false);
		m_StoryData = null;
		m_CallBack = null;	
		m_nLineIndex = 0;
		m_nMaxLine = 0;
		m_LabelName.text = string.Empty;
		m_LabelContent.text = string.Empty;
		DestroyNpc();
	}

	void OnClickSkipBtn()
	{
		// Also the end path of SetLine; the models stay loaded until ClearStory, and only their
		// half-body views are removed.
		m_SpriteBlock.gameObject.SetActive(false);
		foreach (KeyValuePair<byte, PlayerBase> kvp in m_DicNpcPlayer)
		{
			if (kvp.Value != null)
			{
				kvp.Value.DestroyUIHalfBodyCamera();
			}
		}

		if (m_CallBack != null)
		{
			m_CallBack();
		}
	}

	void OnClickNext()
	{
		++m_nLineIndex;
		SetLine(m_nLineIndex);
	}

	void PrepareLine()
	{
		if (m_StoryData != null)
		{
			m_nMaxLine = m_StoryData.m_ListContent.Count;
			m_nLineIndex = 0;
			SetLine(m_nLineIndex);
		}
	}

	void SetLine(int index)
	{
		// 设置对话台词
		if (m_StoryData != null && index >= 0 && index < m_nMaxLine)
		{
			BigMamaStoryContent content = m_StoryData.m_ListContent[index];
			SetStory(content);
		}
		else
		{
			// 结束
			OnClickSkipBtn();
		}
	}

	void SetStory(BigMamaStoryContent content)
	{
		if (content != null)
		{
			if (m_curNpcPlayer != null)
			{
				// All half-body views are removed first, so only the current speaker is shown.
				m_curNpcPlayer.DestroyUIHalfBodyCamera();
			}
			foreach (KeyValuePair<byte, PlayerBase> kvp in m_DicNpcPlayer)
			{
				if (kvp.Value != null)
				{
					kvp.Value.DestroyUIHalfBodyCamera();
				}
			}
			string name = string.Empty;
			// NPC lines use yellow text with a dark blue outline; player lines use white with
			// black.
			if (content.m_nNpcID > 0)
			{
				BigMamaNpcData npcData = DanceGroupMgr.GetBigMamaNpcByID(content.m_nNpcID);
				if (npcData != null)
				{
					m_LabelName.color = new Color(250f / 255f, 254f / 255f, 139f / 255f); ;
					m_LabelName.effectColor = new Color(0, 30f / 255f, 108f / 255f);
					m_LabelContent.color = new Color(250f / 255f, 254f / 255f, 139f / 255f);
					m_LabelContent.effectColor = new Color(0, 30f / 255f, 108f / 255f);
					name = npcData.m_strNpcName;
					if (m_DicNpcPlayer.ContainsKey(content.m_nNpcID))
					{
						// If the speaker has no loaded model, m_curNpcPlayer keeps the previous
						// speaker, whose view is rebuilt below.
						m_curNpcPlayer = m_DicNpcPlayer[content.m_nNpcID];
					}
				}
			}
			else if (content.m_nNpcID == 0)
			{
				// player
				m_LabelName.color = Color.white;
				m_LabelName.effectColor = Color.black;
				m_LabelContent.color = Color.white;
				m_LabelContent.effectColor = Color.black;

				PlayerBase mainPlayer = CommonLogicData.MainPlayer;
				if (mainPlayer != null && mainPlayer.RoleAttr != null)
				{
					name = mainPlayer.RoleAttr.RoleName;
				}

				if (m_DicNpcPlayer.ContainsKey(content.m_nNpcID))
				{
					m_curNpcPlayer = m_DicNpcPlayer[content.m_nNpcID];
				}
			}

			if (m_curNpcPlayer != null)
			{
				// Models other than the main player's use the NPC anchors and 5f; the main player
				// uses the player anchors and -5f.
				if (!CommonLogicData.IsMainPlayer(m_curNpcPlayer.RoleAttr.RoleID))
				{
					m_curNpcPlayer.CreateUIHalfBodyCamera(m_TransNpcTL.position, m_TransNpcBR.position, m_ShowCamera, 5f);
				}
				else
				{
					m_curNpcPlayer.CreateUIHalfBodyCamera(m_TransPlayerTL.position, m_TransPlayerBR.position, m_ShowCamera, -5f);
				}
			}

			m_LabelName.text = name;
			m_LabelContent.text = content.m_strContent;
		}
	}

	IEnumerator PrepareNpc()
	{
		LoadingMgr.ShowLoading(true);
		m_bNpcLoadingShown = true;

		IEnumerator itor = null;
		List<byte> tempNpcList = m_StoryData.m_ListNpcID;
		for (int i = 0; i < tempNpcList.Count; ++i)
		{
			byte tempID = tempNpcList[i];
			if (tempID != 0)
			{
				// 剧情NPC
				BigMamaNpcData tempNpcInfo = DanceGroupMgr.GetBigMamaNpcByID(tempID);
				if (tempNpcInfo != null)
				{
						PlayerBase tempPlayer = null;
						tempPlayer = PlayerManager.CreateLogic(
							new BriefAttr() { m_strRoleName = tempNpcInfo.m_strNpcName, m_bIsBoy = (tempNpcInfo.m_nNpcSex == (byte)Sex_Type.Male) ? true : false }
							, true
							, null
							, null
							);

						// Each model finishes loading before the next one starts.
						itor = tempPlayer.CreatePhysics(false, PhysicsType.NPCBigMama, tempID);
						while (itor.MoveNext())
							yield return null;
				
						Vector3 tempPos = tempPlayer.cachedTransform.position;
						// Spreads models along x: ID 1 goes to 2000 and ID 2 to 3000, while the
						// player copy sits at 1000.
						tempPos.x = (tempID + 1) * 1000;
						tempPlayer.cachedTransform.position = tempPos;

						tempPlayer.CurrentStyle = PlayerStyleType.World;
						// Add throws on a repeated key, so each ID may appear only once in
						// m_ListNpcID.
						m_DicNpcPlayer.Add(tempID, tempPlayer);
				}
			}
			else
			{
				// 玩家自己
				PlayerBase tempPlayer = PlayerManager.CopyLogicDress(CommonLogicData.MainPlayer, true);
				itor = tempPlayer.CreatePhysics(false, PhysicsType.Player);
				while (itor.MoveNext())
					yield return null;
				
				tempPlayer.cachedTransform.position = new Vector3(1000f, 0f, 0f);

				tempPlayer.CurrentStyle = PlayerStyleType.World;
				m_DicNpcPlayer.Add(0, tempPlayer);
			}
		}

		// Cleared before PrepareLine because a story that ends at once calls back into ClearStory,
		// which would otherwise hide the loading screen again.
		m_bNpcLoadingShown = false;
		PrepareLine();
		LoadingMgr.ShowLoading(false);
	}

	void DestroyNpc()
	{
		if (m_curNpcPlayer != null)
		{
			m_curNpcPlayer.DestroyUIHalfBodyCamera();
			m_curNpcPlayer = null;
		}
		foreach (KeyValuePair<byte, PlayerBase> kvp in m_DicNpcPlayer)
		{
			PlayerBase tempPlayer = kvp.Value;
			if (tempPlayer != null)
			{
				// Destroyed on the shared MainCoroutine host because this object is often
				// deactivated right after ClearStory, and that would stop its own coroutines.
				MainCoroutine.mainCoroutine.StartCoroutine(tempPlayer.DestroyPlayer());
			}
		}
		m_DicNpcPlayer.Clear();
	}
	#endregion
}
