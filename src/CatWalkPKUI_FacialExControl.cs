/*
 * Shows emote sprites over the two catwalk battle players. Each requested emote ID is queued per
 * role, and a role shows one emote at a time. PlayFacialAni takes the role's next ID and draws a
 * sprite from a pool of inactive prefab copies. It places the sprite in the UI camera over the
 * player and starts its alpha tween. When the tween ends, OnTweenAlphaFinish returns the sprite to
 * the pool and plays that role's next queued emote. The queue dictionary, the showing dictionary
 * and the free pool are the shared state these steps keep in step.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Common;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Network;
using PrideLor.Client.Logic;

public class CatWalkPKUI_FacialExControl : MonoBehaviour
{
	[SerializeField]
	UISprite m_prePicFacialEx;
    
	[SerializeField]
	UnityEngine.Camera m_UICamera;

	CatWalkScene m_CatWalkScene;
	
	Dictionary<uint, Queue<byte> > m_dicRoleFacial = new Dictionary<uint, Queue<byte> >();

	/// <summary>
	/// Role IDs with an emote on screen; a role listed here starts nothing new until its tween
	/// finishes.
	/// </summary>
	Dictionary<uint, UISprite> m_dicShowing = new Dictionary<uint, UISprite>();
	
	Queue<GameObject> m_queueFree = new Queue<GameObject>();

	void Start()
	{
		if (CSceneBehaviour.Current != null)
		{
			CatWalkScene catScene = CSceneBehaviour.Current.gameObject.GetComponent<CatWalkScene>();
			if (catScene != null)
			{
				m_CatWalkScene = catScene;
			}
			else
			{
				UnityEngine.Debug.LogError("CatWalkPKUI_FacialExControl Start,gtCatWalkScene can not be null.");
			}
		}
		else
		{
			UnityEngine.Debug.LogError("CatWalkPKUI_FacialExControl Start,CSceneBehaviour.Current can not be null.");
		}
	}
	
	void OnTweenAlphaFinish(UITweener uiTween)
	{
		// PlayFacialAni set the sprite's name to the role ID, so parsing it recovers the role,
		// e.g. a name of "1024" gives role 1024.
		uint nRoleID = Convert.ToUInt32(uiTween.gameObject.name);
		// Removed before PlayFacialAni, so the role no longer counts as showing and its next
		// queued emote can start.
		m_dicShowing.Remove(nRoleID);
		FreeFacial(uiTween.gameObject);
		PlayFacialAni(nRoleID);
	}
	
	public void ClickFacialEx(byte nID)
	{
		if (!m_dicRoleFacial.ContainsKey(CommonLogicData.MainPlayerID))
		{
			m_dicRoleFacial.Add(CommonLogicData.MainPlayerID, new Queue<byte>());
		}
		m_dicRoleFacial[CommonLogicData.MainPlayerID].Enqueue(nID);
		// Plays at once if nothing is showing for the main player; otherwise the ID waits in the
		// queue.
		PlayFacialAni(CommonLogicData.MainPlayerID);
	}
	

	void OnMsgShowFacialEx(GameMsgBase msg)
	{
		if (m_CatWalkScene == null)
		{
			UnityEngine.Debug.LogError("CatWalkPKUI_FacialExControl OnMsgShowFacialEx,m_CatWalkScene can not be null.");
			return;
		}
		
		uint nRoleID = 0;
		byte nFacialExID = 0;
		if (!m_dicRoleFacial.ContainsKey(nRoleID))
		{
			m_dicRoleFacial.Add(nRoleID, new Queue<byte>());
		}
		m_dicRoleFacial[nRoleID].Enqueue(nFacialExID);

		PlayFacialAni(nRoleID);
	}
	
	void PlayFacialAni(uint nRoleID)
	{
		if (m_CatWalkScene == null)
		{
			UnityEngine.Debug.Log("CatWalkPKUI_FacialExControl PlayFacial,m_CatWalkScene can not be null.");
			return;
		}
		
		if (m_dicShowing.ContainsKey(nRoleID))
		{
			return;
		}
		
		if (m_dicRoleFacial.ContainsKey(nRoleID))
		{
			Queue<byte> queueFacileEx = m_dicRoleFacial[nRoleID];
			if (queueFacileEx.Count > 0)
			{
				byte nID = queueFacileEx.Dequeue();

				PlayerBase player = null;

				// Only the left and right battle players can show emotes; for any other role the
				// ID is still dequeued and is dropped with an error log.
				if (nRoleID == CatWalkBattleData.LeftPlayerID)
				{
					player = m_CatWalkScene.LeftPlayer;
				}
				else if (nRoleID == CatWalkBattleData.RightPlayerID)
				{
					player = m_CatWalkScene.RightPlayer;
				}

				if(player != null)
				{
					UISprite gtSprite = GetEmptyFacial();

					if (gtSprite != null)
					{
						// The sprite name pads the ID to two digits, e.g. ID 7 gives titai_bq_07.
						gtSprite.spriteName = StringUtil.Concat("titai_bq_", nID.ToString("00"));
						gtSprite.MakePixelPerfect();
						gtSprite.name = nRoleID.ToString();

						// Projects the player's world position to the screen with the scene
						// camera, then into the UI camera's world space. The sprite keeps its own
						// z, so its depth is unchanged.
						Vector3 worldPos = m_CatWalkScene.MainCamera.WorldToScreenPoint(player.cachedTransform.position);
						Vector3 uiPos = m_UICamera.ScreenToWorldPoint(worldPos);
						uiPos.z = gtSprite.cachedTransform.position.z; 
						gtSprite.cachedTransform.position = uiPos;
						
						TweenAlpha gtTweenAlpha = gtSprite.GetComponent<TweenAlpha>();
						if (gtTweenAlpha != null)
						{
							gtTweenAlpha.Reset();
							gtTweenAlpha.Play(true);
						}
						else
						{
							UnityEngine.Debug.LogWarning("CatWalkPKUI_FacialExControl PlayFacial, TweenAlpha is null.");
						}

                        gtSprite.gameObject.SetActive(true);
						m_dicShowing.Add(nRoleID, gtSprite);
					}
					else
					{
						UnityEngine.Debug.LogError("CatWalkPKUI_FacialExControl PlayFacial, gtSprite can not be null.");
					}
				}
				else
				{
					UnityEngine.Debug.LogError("CatWalkPKUI_FacialExControl PlayFacial, PlayerBase can not be null.");
				}
			}
		}
	}
	
	UISprite GetEmptyFacial()
	{
		GameObject gtObject = null;
		
		if (m_queueFree.Count == 0)
		{
			// With the pool empty, a new prefab copy is made and its tween is wired once to report
			// completion back to this component.
			gtObject = (GameObject)GameObject.Instantiate(m_prePicFacialEx.gameObject);
			if (gtObject != null)
			{
				gtObject.transform.parent = this.transform;
				
				TweenAlpha gtTweenAlpha = gtObject.GetComponent<TweenAlpha>();
				gtTweenAlpha.eventReceiver = this.gameObject;
				gtTweenAlpha.callWhenFinished = "OnTweenAlphaFinish";
			}
		}
		else
		{
			gtObject = m_queueFree.Dequeue();
		}

		UISprite gtSprite = gtObject.GetComponent<UISprite>();
		gtSprite.MakePixelPerfect();
		
		return gtSprite;
	}
	
	void FreeFacial(GameObject objSprite)
	{
		objSprite.SetActive(false);
		m_queueFree.Enqueue(objSprite);
	}
	
	/// <summary>
	/// Destroys both the sprites on screen and the pooled ones, and empties both collections.
	/// </summary>
	void ReleaseAllFacialEx()
	{
		foreach(KeyValuePair<uint, UISprite> keyValue in m_dicShowing)
		{
			if (keyValue.Value != null)
			{
				UnityEngine.Object.DestroyObject(keyValue.Value.gameObject);
			}
		}
		m_dicShowing.Clear();
		
		while(true)
		{
			if (m_queueFree.Count == 0)
			{
				break;
			}
			
			GameObject wtObject = m_queueFree.Dequeue();
			if (wtObject != null)
			{
				UnityEngine.Object.DestroyObject(wtObject);
			}
		}
	}
}
