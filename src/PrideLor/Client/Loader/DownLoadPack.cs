/*
 * Wraps one WWW download. Start creates the request once. AssetReady polls it, and on the first
 * poll that finds it done it keeps the error, bytes and any bundle or audio, disposes the request
 * and runs the finish callbacks. After that the pack stays ready, and the getters return what was
 * kept. Stop drops a running request without marking the pack ready, so Start can begin it again.
 */
using System.Collections.Generic;
using System.Text;
using PrideLor.Client.Common;
using UnityEngine;

namespace PrideLor.Client.Loader
{
    /// <summary>
    /// One download of WWWDownLoader: the asset's name and url, the WWW fetching it and, once it
    /// is done, its bytes (or the WWW's error). The finish callbacks run once, when the download
    /// is seen done.
    /// </summary>
    public class DownLoadPack
    {
        public DownLoadAssetInfo AssetInfo = new DownLoadAssetInfo();
        public DownLoadAssetType AssetType;
        public object ExData;

        /// <summary>
        /// Only callbacks present when AssetReady first finds the download done are run; ones added
        /// later are never called by it.
        /// </summary>
        internal List<Callback<object>> m_FinishCallBacks = new List<Callback<object>>();

        private WWW m_WWW;
        private bool m_bReady;
        private byte[] m_DataBytes;
        private string m_WWWError;
        private AssetBundle m_Bundle;
        private AudioClip m_Audio;

        internal void Start()
        {
            // Does nothing while a request is running or once the pack is ready, so repeated calls
            // make only one request.
            if (m_WWW == null && !m_bReady)
            {
                m_WWW = new WWW(AssetInfo.m_strFileUrl);
            }
        }

        internal void Stop()
        {
            if (m_WWW != null)
            {
                m_WWW.Dispose();
                m_WWW = null;
            }
        }

        internal bool IsRunning
        {
            get { return m_WWW != null; }
        }

        /// <summary>
        /// True once the WWW is done; the first time, the results are kept and the callbacks run.
        /// </summary>
        public bool AssetReady
        {
            get
            {
                if (!m_bReady && m_WWW != null && m_WWW.isDone)
                {
                    // On error, the bytes, bundle and audio stay null, yet the pack still counts
                    // as ready.
                    m_WWWError = m_WWW.error;
                    if (m_WWWError == null)
                    {
                        m_DataBytes = m_WWW.bytes;
                        if (AssetType == DownLoadAssetType.Audio)
                        {
                            DownLoadAudioExData audioData = ExData as DownLoadAudioExData;
                            // Without a DownLoadAudioExData in ExData no clip is made, though the
                            // bytes are still kept.
                            m_Audio = audioData != null ? m_WWW.GetAudioClip(audioData.m_bThreeD, false, audioData.m_AudioType) : null;
                        }
                        else if (AssetType == DownLoadAssetType.AssetBundle || AssetType == DownLoadAssetType.ChildRoleSkeleton)
                        {
                            // Both bundle types take the WWW's assetBundle; other types keep only
                            // the bytes.
                            m_Bundle = m_WWW.assetBundle;
                        }
                    }
                    // The WWW is disposed only after its bytes, bundle or clip have been taken.
                    m_WWW.Dispose();
                    m_WWW = null;
                    // Set before the callbacks, so a callback that reads AssetReady gets true
                    // without running them again.
                    m_bReady = true;
                    // The list is copied first, so a callback can add or remove callbacks without
                    // breaking the loop.
                    foreach (Callback<object> callBack in m_FinishCallBacks.ToArray())
                    {
                        callBack(this);
                    }
                }
                return m_bReady;
            }
        }

        public byte[] DataBytes
        {
            get { return m_DataBytes; }
        }

        public string AssetText
        {
            // Decodes all the bytes as UTF-8 on every call; returns null before the pack is ready
            // or after an error.
            get { return m_DataBytes != null ? Encoding.UTF8.GetString(m_DataBytes) : null; }
        }

        public string WWWError
        {
            get { return m_WWWError; }
        }

        public AssetBundle Bundle
        {
            get { return m_Bundle; }
        }

        public AudioClip Audio
        {
            get { return m_Audio; }
        }
    }
}
