/*
 * Animates the scene's push-swing item. In Awake a default clip loops on a low layer. A push event
 * with power level 1 plays a second clip once, on a higher layer, from the elapsed time, and
 * starts a particle effect. Update notices when that clip stops, restores the push buttons'
 * handler and stops the effect, so the loop shows again. Awake also collects the indices of
 * QiuQian seat items and the buttons of TuiQiuQian items from the scene's item map.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Network.Amusement;

public class SceneEvent_PushSwing : MonoBehaviour, ISceneEventHandle
{
	private Animation m_SwingAni;
	private string m_DefClipName = string.Empty;
	private string m_CurClipName = string.Empty;

	private bool m_IsRunning = false;
	private AudioSource m_SwingAudio;
	private MusicLoader m_MusicLoader;
	private ParticleSystem m_SwingEffect;
	private List<int> m_RelatedItemIndex = new List<int>();
	private List<UIButtonMessage> m_SwingBtn = new List<UIButtonMessage>();

	#region Event

	public void OnHandleEvent(AmusementEventParam param)
	{
		OnPushSwing(param as AmusementEventParam_PushSwing);
	}

	public void OnPushSwing(AmusementEventParam_PushSwing param)
	{
		if (m_SwingAni != null)
		{
			ChangeAnimation(param.m_PowerLev, param.m_Duration);
		}
		
	}

	#endregion

	#region Effect

	private void Awake()
	{
		if (CSceneBehaviour.Current != null)
		{
			ISceneEventItem item = CSceneBehaviour.Current.GetSceneEventItemByID((byte)AmusementEvent.PushSwing);
			if (item != null)
			{
				m_DefClipName = "QIUQIAN01";

				m_SwingAni = item.Go.GetComponent<Animation>();
				if ((m_SwingAni != null)&&(m_SwingAni.GetClip(m_DefClipName) != null))
				{
					// Layer 1 keeps this loop underneath the push clip, which plays on layer 3 and
					// overrides it while running.
					m_SwingAni[m_DefClipName].wrapMode = WrapMode.Loop;
					m_SwingAni[m_DefClipName].layer = 1;
					m_SwingAni[m_DefClipName].weight = 1f;
					m_SwingAni.CrossFade(m_DefClipName);
				}

				m_SwingAudio = item.Go.AddComponent<AudioSource>();
				m_SwingAudio.volume = 1f;
				m_SwingAudio.pitch = 1f;

				ParticleSystem[] effects = item.Go.GetComponentsInChildren<ParticleSystem>();
				foreach (ParticleSystem effect in effects)
				{
					// Only the first particle system whose name contains "qiuqian" is kept.
					if (effect.transform.name.Contains("qiuqian"))
					{
						m_SwingEffect = effect;
						break;
					}
				}

				Dictionary<int, ISceneItem> sceneItemMap = CSceneBehaviour.Current.GetSceneItemMap();
				foreach (KeyValuePair<int, ISceneItem> items in sceneItemMap)
				{
					// Seat items go into m_RelatedItemIndex, while push items contribute only
					// their button.
					if (items.Value.DeviceType == AmusementDevice.QiuQian)
					{
						m_RelatedItemIndex.Add(items.Key);
					}
					else if (items.Value.DeviceType == AmusementDevice.TuiQiuQian)
					{
						UIButtonMessage button = items.Value.Go.GetComponent<UIButtonMessage>();
						if (button != null)
						{
							m_SwingBtn.Add(button);
						}
					}
				}
			}
		}
	}

	private void Update()
	{
		// Fires once per push because m_IsRunning is cleared below; the GetClip check also covers
		// an empty m_CurClipName.
		if (m_IsRunning && (m_SwingAni.GetClip(m_CurClipName) != null) &&(!m_SwingAni.IsPlaying(m_CurClipName)))
		{
			//打开推按钮
			foreach(UIButtonMessage btn in m_SwingBtn)
			{
				btn.functionName = "OnClickItem";
			}
			if(m_SwingEffect!=null)
			{
				m_SwingEffect.Stop();
			}
			// Stopping the one-shot clip leaves only the default loop playing.
			m_SwingAni.Stop(m_CurClipName);
			m_IsRunning = false;
			m_CurClipName = string.Empty;
		}
	}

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

	private void ChangeAnimation(byte powerLev, float duration)
	{
		string nextClipName = string.Empty;
		// Only power level 1 has a clip. Any other level leaves the name empty, and the event is
		// ignored.
		if (powerLev == 1)
		{
			nextClipName = "QIUQIAN02";
		}
		if (!string.IsNullOrEmpty(nextClipName) 
			&& (m_SwingAni.GetClip(nextClipName)!=null)
			&& duration < m_SwingAni[nextClipName].length)
		{
			if (m_SwingEffect != null)
			{
				m_SwingEffect.Play();
			}
			// Rewind resets the clip state, so a push that arrives while the previous one plays
			// restarts at the new time.
			m_SwingAni.Rewind(nextClipName);
			m_SwingAni[nextClipName].time = duration;
			m_SwingAni[nextClipName].wrapMode = WrapMode.Once;
			m_SwingAni[nextClipName].layer = 3;
			m_SwingAni[nextClipName].weight = 1f;
			m_SwingAni.Play(nextClipName);
			m_IsRunning = true;
			m_CurClipName = nextClipName;
		}
	}

	#endregion

	#region Music

	private IEnumerator PlayMusic(string music)
	{
		if (!string.IsNullOrEmpty(music))
		{
			m_MusicLoader = new MusicLoader(music, CommonValue.AudioExtensionType, CommonValue.AudioType);
			IEnumerator itor = m_MusicLoader.LoadMusicSync(false);
			while (itor.MoveNext())
			{
				yield return null;
			}

			// The loader may have been released and nulled while loading. Then no clip is assigned
			// and the release runs again.
			if (m_MusicLoader != null)
			{
				while (!m_MusicLoader.audioClip.isReadyToPlay)
				{
					yield return null;
				}
				m_SwingAudio.clip = m_MusicLoader.audioClip;
				m_SwingAudio.Play();
			}
			else
			{
				ReleaseMusic();
			}
		}
	}

	private void ReleaseMusic()
	{
		if (m_SwingAudio != null)
		{
			m_SwingAudio.Stop();
			if (m_MusicLoader != null)
			{
				m_MusicLoader.Realease();
				m_MusicLoader = null;
			}
			if (m_SwingAudio.clip != null)
			{
				GameObject.Destroy(m_SwingAudio.clip);
				m_SwingAudio.clip = null;
			}
		}
	}

	#endregion

	private void OnDestroy()
	{
		ReleaseMusic();
	}
}
