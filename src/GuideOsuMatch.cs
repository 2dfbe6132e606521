using System.Collections;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;

/// <summary>
/// The osu tutorial's match. The guide's song loops under the dialogue; the NPC shows the dance
/// (PlayerGuideStyle.OnShowDance calls back NpcFinishShowDance or PlayerFinishShowDance on the
/// object it is given), then the dialogue goes on at line 2; in a practice round the player dances
/// it, then the dialogue goes on after the round.
/// </summary>
public class GuideOsuMatch : MonoBehaviour
{
    [SerializeField]
    private GuideOsuUI_Control m_Control;

    [SerializeField]
    private string m_GuideMusic = string.Empty;

    private MusicLoader mMusicLoader;
    private AudioSource mAudio;

    public IEnumerator PlayGuideMusic()
    {
        ReleaseMusic();
        mMusicLoader = new MusicLoader(m_GuideMusic, CommonValue.AudioExtensionType, CommonValue.AudioType);
        IEnumerator itor = mMusicLoader.LoadMusicSync(false);
        while (itor.MoveNext())
        {
            yield return null;
        }
        if (mMusicLoader != null && mMusicLoader.audioClip != null)
        {
            if (mAudio == null)
            {
                mAudio = gameObject.AddComponent<AudioSource>();
            }
            mAudio.clip = mMusicLoader.audioClip;
            mAudio.loop = true;
            mAudio.Play();
        }
    }

    public void ReleaseMusic()
    {
        if (mAudio != null)
        {
            mAudio.Stop();
            mAudio.clip = null;
        }
        if (mMusicLoader != null)
        {
            mMusicLoader.Realease();
            mMusicLoader = null;
        }
    }

    public void NpcShowDance()
    {
        if (CommonLogicData.NpcPlayer != null)
        {
            CommonLogicData.NpcPlayer.gameObject.SendMessage("OnShowDance", gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }

    public void StartMatch(byte round)
    {
        if (CommonLogicData.MainPlayer != null)
        {
            CommonLogicData.MainPlayer.gameObject.SendMessage("OnShowDance", gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }

    private void NpcFinishShowDance()
    {
        m_Control.SetDescripIndex(2);
    }

    private void PlayerFinishShowDance()
    {
        m_Control.SetDescripIndex(0);
    }
}
