/*
 * Plays a carousel ride on the scene item found in Init. A ride event seeks the item's Animation
 * and PlayMaker FSM to the elapsed time and starts them, and points the seat buttons at another
 * handler. When the local player sits on one of the carousel's items, it pauses the global music
 * and streams the event's track through an AudioSource added to the item. Update polls the
 * animation and the FSM each frame. Once neither is playing, it restores the buttons and the
 * global music. While the ride runs, it also starts or stops the track as the local player boards
 * or leaves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using HutongGames.PlayMaker;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.MediaPlayer;
using PrideLor.Client.Network.Amusement;
using static PrideLor.Client.Data.StaticData;

public class SceneEvent_MerryGoRound : MonoBehaviour, ISceneEventHandle, ISceneEventInit
{
	#region Variables

	private const string FSM_EVENT_PLAY = "Play";
	private const string FSM_EVENT_STOP = "Stop";

	private Animation m_CarrouselAni;
	private PlayMakerFSM m_Fsm;
	private AudioSource m_CarrouselAudio;
	private MusicLoader m_MusicLoader;
	private List<int> m_RelatedItemIndex = new List<int>();
	private string m_MusicName = string.Empty;
	private UIButtonMessage[] m_CarrouselBtn;

	private bool m_IsRunning = false;
	private bool m_IsMusic = false;

	private const string FSM_VALUE_IS_PLAYING = "isPlaying";
	private const string FSM_VALUE_TIME = "time";
	private const string FSM_VALUE_LENGTH = "length";

	private FsmBool m_FsmIsPlaying = null;
	private FsmFloat m_FsmTime = 0f;
	private FsmFloat m_FsmLength = 0f;

	/// <summary>
	/// Longest of the clip length and the FSM length, used as the cutoff for a late ride event; a
	/// missing animation or FSM variable counts as 0.
	/// </summary>
	private float MaxLength
	{
		get
		{
			return Mathf.Max(AniLength, FsmLength);
		}
	}

	private float AniLength
	{
		get
		{
			return ((m_CarrouselAni != null) && (m_CarrouselAni.clip != null) &&
					(m_CarrouselAni[m_CarrouselAni.clip.name] != null)) ?
					m_CarrouselAni[m_CarrouselAni.clip.name].length : 0f;
		}
	}

	private float FsmLength
	{
		get
		{
			return m_FsmLength != null ? m_FsmLength.Value : 0f;
		}
	}

	private bool IsAniPlaying
	{
		get
		{
			return (m_CarrouselAni != null) ? m_CarrouselAni.isPlaying : false;
		}
	}

	private bool IsFsmPlaying
	{
		get
		{
			return (m_FsmIsPlaying != null) ? m_FsmIsPlaying.Value : false;
		}
	}

	#endregion

	#region Event

	public void OnHandleEvent(AmusementEventParam param)
	{
		OnMerryGoRound(param as AmusementEventParam_MerryGoRound);
	}

	public void OnMerryGoRound(AmusementEventParam_MerryGoRound param)
	{
		// m_Duration is time already elapsed. With a 30s clip and FSM length 0, an event at 12
		// seeks both to 12s, while one at 30 or more is ignored.
		if ((param != null) && (param.m_Duration < MaxLength))
		{
			AmusementMgr.ChangeDeviceInviteBtn(m_RelatedItemIndex, true);
			//关闭坐下按钮
			if(m_CarrouselBtn != null)
			{
				foreach(UIButtonMessage btn in m_CarrouselBtn)
				{
					// Clicks go to OnForbiddenCarrousel until Update switches them back to
					// OnClickItem when the ride ends.
					btn.functionName = "OnForbiddenCarrousel";
				}
			}

			m_IsRunning = true;
			if (m_CarrouselAni != null)
			{
				// Setting the time before Play lets a client arriving mid-ride start at the same
				// point as the others.
				m_CarrouselAni[m_CarrouselAni.clip.name].time = param.m_Duration;
				m_CarrouselAni.Play();
			}

			if (m_Fsm != null)
			{
				if(m_FsmTime != null)
				{
					m_FsmTime.Value = param.m_Duration;
				}
				m_Fsm.SendEvent(FSM_EVENT_PLAY);
			}
			
			m_MusicName = param.m_MusicName;
			if ((m_CarrouselAudio != null) && NeedPlayMusic() && !string.IsNullOrEmpty(m_MusicName))
			{
				m_IsMusic = true;
				MediaPlayerMgr.StopMusic();
				StartCoroutine(PlayMusic(m_MusicName));
			}
			else
			{
				m_IsMusic = false;
			}
		}
	}
	#endregion

	public void Init(AmusementEvent eventType)
	{
		if (CSceneBehaviour.Current != null)
		{
			ISceneEventItem item = CSceneBehaviour.Current.GetSceneEventItemByID((byte)eventType);
			if (item != null)
			{
				//配置事件表现
				m_CarrouselAni = item.Go.GetComponent<Animation>();
				if (m_CarrouselAni != null)
				{
					m_CarrouselAni.Stop();
				}
				m_Fsm = item.Go.GetComponent<PlayMakerFSM>();
				if (m_Fsm != null)
				{
					// Variables the FSM lacks stay null, so FsmLength and IsFsmPlaying then read 0
					// and false.
					m_FsmIsPlaying = m_Fsm.FsmVariables.FindFsmBool(FSM_VALUE_IS_PLAYING);
					m_FsmTime = m_Fsm.FsmVariables.FindFsmFloat(FSM_VALUE_TIME);
					m_FsmLength = m_Fsm.FsmVariables.FindFsmFloat(FSM_VALUE_LENGTH);
					m_Fsm.SendEvent(FSM_EVENT_STOP);
				}

				m_CarrouselAudio = item.Go.AddComponent<AudioSource>();
				m_CarrouselAudio.volume = 1f;
				m_CarrouselAudio.pitch = 1f;

				m_CarrouselBtn = item.Go.GetComponentsInChildren<UIButtonMessage>();

				SceneItem[] items = item.Go.GetComponentsInChildren<SceneItem>();
				foreach (SceneItem i in items)
				{
					m_RelatedItemIndex.Add(i.ItemIndex);
				}
			}
		}
	}

	#region Update

	private void Update()
	{
		if (m_IsRunning)
		{
			if (!IsAniPlaying && !IsFsmPlaying)
			{
				// Both must have stopped, so a ride driven by only one of them still ends when
				// that one finishes.
				AmusementMgr.ChangeDeviceInviteBtn(m_RelatedItemIndex, false);
				//打开坐下按钮
				foreach(UIButtonMessage btn in m_CarrouselBtn)
				{
					btn.functionName = "OnClickItem";
				}
				m_IsRunning = false;
				if (m_IsMusic)
				{
					m_IsMusic = false;
					MediaPlayerMgr.StartMusic();
					ReleaseMusic();
				}
			}
			else
			{
				if (m_IsMusic)
				{
					// The local player left mid-ride. ReleaseMusic also clears m_MusicName, so
					// boarding again during the same ride plays no track.
					if (!NeedPlayMusic())
					{
						m_IsMusic = false;
						MediaPlayerMgr.StartMusic();
						ReleaseMusic();
					}
				}
				else
				{   //目前第三人称不播以免记忆的时候异常
					if ((m_CarrouselAudio != null) && NeedPlayMusic() && !string.IsNullOrEmpty(m_MusicName))
					{
						m_IsMusic = true;
						MediaPlayerMgr.StopMusic();
						StartCoroutine(PlayMusic(m_MusicName));
					}
				}
			}
		}
	}

	#endregion

	#region Music

	/// <summary>
	/// True when the local player's item index is among the indices collected in Init.
	/// </summary>
	private bool NeedPlayMusic()
	{
		bool isRelated = false;
		foreach (int index in m_RelatedItemIndex)
		{
			if (index == AmusementData.m_MeItemIndex)
			{
				isRelated = true;
				break;
			}
		}
		return isRelated;
	}

	private IEnumerator PlayMusic(string music)
	{
		m_MusicLoader = new MusicLoader(music, CommonValue.AudioExtensionType, CommonValue.AudioType);
		IEnumerator itor = m_MusicLoader.LoadMusicSync(false);
		while (itor.MoveNext())
		{
			yield return null;
		}

		// ReleaseMusic can run during loading and null the loader. In that case nothing is played
		// and the release runs again.
		if (m_MusicLoader != null)
		{
			// Playback waits frame by frame until the loaded clip reports isReadyToPlay.
			while (!m_MusicLoader.audioClip.isReadyToPlay)
			{
				yield return null;
			}
			m_CarrouselAudio.clip = m_MusicLoader.audioClip;
			m_CarrouselAudio.Play();
		}
		else
		{
			ReleaseMusic();
		}
	}

	private void ReleaseMusic()
	{
		if (m_CarrouselAudio != null)
		{
			m_CarrouselAudio.Stop();
			if (m_MusicLoader != null)
			{
				m_MusicLoader.Realease();
				m_MusicLoader = null;
			}
			if (m_CarrouselAudio.clip != null)
			{
				GameObject.Destroy(m_CarrouselAudio.clip);
				m_CarrouselAudio.clip = null;
			}
		}
		m_MusicName = string.Empty;
	}

	#endregion

	private void OnDestroy()
	{
		// Stops the track and frees the loader and clip if the object is destroyed mid-ride.
		ReleaseMusic();
	}
}
