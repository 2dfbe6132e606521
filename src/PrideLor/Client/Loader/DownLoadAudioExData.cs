using UnityEngine;

namespace PrideLor.Client.Loader
{
    /// <summary>
    /// How a downloaded song becomes a clip: 3D or not, and its audio type.
    /// </summary>
    public class DownLoadAudioExData
    {
        public bool m_bThreeD;
        public AudioType m_AudioType;

        public DownLoadAudioExData(bool threeD, AudioType audioType)
        {
            m_bThreeD = threeD;
            m_AudioType = audioType;
        }
    }
}
