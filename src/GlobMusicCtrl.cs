/*
 * Loads one music clip in a coroutine and plays it once, invoking a finish callback when playback
 * stops. The caller calls LoadMusic, waits for IsLoadFinish, then calls PlayMusicAfterLoad. Update
 * polls the audio source to detect the end. ReleaseMusic, which also runs on destroy and before
 * each load, stops loading, destroys the clip and resets every flag.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using System.Collections;
using UnityEngine;

public class GlobMusicCtrl : MonoBehaviour
{
	[SerializeField]
	private AudioSource m_AudioSource;
	
	private MusicLoader m_MusicLoader;
	
	private Callback m_OnFinish;
	
	private bool m_IsPlaying;
	
	private bool m_isLoadFinish = false;
	
// property
	public bool IsLoadFinish
	{
		get{
			return m_isLoadFinish;
		}
	}
	
	/// <summary>
	/// Adds an AudioSource if none is assigned; looping is off so playback ends and Update can fire
	/// the finish callback.
	/// </summary>
	private AudioSource Audio
	{
		get{
			if(m_AudioSource == null)
			{
				m_AudioSource = gameObject.AddComponent<AudioSource>();
				m_AudioSource.loop = false;
			}
			return m_AudioSource;
		}
	}
	
	/// <summary>
	/// Fires the finish callback once, on the first frame the source stops after
	/// PlayMusicAfterLoad, then clears it and the playing flag.
	/// </summary>
	private void Update()
	{
		if(m_AudioSource != null && m_IsPlaying)
		{
			if(!m_AudioSource.isPlaying)
			{
				if(m_OnFinish != null)
				{
					m_OnFinish();
				}
				
				m_OnFinish = null;
				m_IsPlaying = false;
			}
		}
	}
	
	private void OnDestroy()
	{
		ReleaseMusic();
	}
	
	public void LoadMusic(string music)
	{
		ReleaseMusic();
		// Started by name so that StopCoroutine("Load") in ReleaseMusic can stop it.
		StartCoroutine("Load", music);
	}

	private IEnumerator Load(string music)
	{
		m_MusicLoader = new MusicLoader(music, CommonValue.AudioExtensionType, CommonValue.AudioType);
		// Steps the loader's enumerator once per frame, then waits until the clip reports it is
		// ready before setting the finish flag.
		IEnumerator itor = m_MusicLoader.LoadMusicSync(false);
		while(itor.MoveNext())
		{
			yield return null;
		}
		
		if(m_MusicLoader != null && m_MusicLoader.audioClip != null)
		{
			while(!m_MusicLoader.audioClip.isReadyToPlay)
						{
							yield return null;
						}
		}
		m_isLoadFinish = true;
	}
	
	/// <summary>
	/// Does not check IsLoadFinish; it plays whatever clip the loader currently holds and does
	/// nothing if no load was started.
	/// </summary>
	public void PlayMusicAfterLoad(Callback onFinish)
	{
		if(Audio != null && m_MusicLoader != null)
		{
			Audio.Stop();
			Audio.clip = m_MusicLoader.audioClip;
			Audio.Play();
			m_OnFinish = onFinish;
			m_IsPlaying = true;
		}
	}
	
	public void ReleaseMusic()
	{
		// Stops a load still in progress so it cannot set IsLoadFinish after the release.
		StopCoroutine("Load");
		
		if(m_AudioSource != null && m_AudioSource.clip != null)
		{
			Destroy(m_AudioSource.clip);
			m_AudioSource.clip = null;
		}
		
		if(m_MusicLoader != null)
		{
			m_MusicLoader.Realease();
			m_MusicLoader = null;
		}
		m_OnFinish = null;
		m_IsPlaying = false;
		m_isLoadFinish = false;
	}
}
