/*
 * Loads one audio clip per instance. When WWWDownLoaderConfig reports the file as outdated, it
 * queues a network download; otherwise it reads the file through WWW from a local music directory.
 * A static map keyed by FileName lets the first loader of a name do the disk read, while later
 * loaders for that name wait on its ready flag and copy its clip. Realease can be called mid-load:
 * it sets m_IsReleased, and the loading coroutine calls Realease again once the clip arrives. Both
 * coroutines end by broadcasting LOAD_ONEASSET_FINISH, whether or not anything was downloaded.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using UnityEngine;
using PrideLor.Client.Common.Messengers;


namespace PrideLor.Client.Loader
{
    public class MusicLoader
    {
        public string FileName 
        {
            get { return m_strFileName; }
            set { m_strFileName = value; }
        }
        public AudioClip audioClip 
        {
            get { return m_AudioClip; }
            set { m_AudioClip = value; }
        }
        private string m_strFileName;
        private AudioClip m_AudioClip;
        private string m_extensionFmt;
        private AudioType m_extensionType;

        /// <summary>
        /// Set by Realease; if it is still true when a load finishes, the freshly loaded clip is
        /// released and the flag is cleared.
        /// </summary>
        private bool m_IsReleased = false;
        private bool m_IsReady = false;

        /// <summary>
        /// Shared by all instances: maps a file name to the loader that started its disk read, so a
        /// name is read from disk once while it stays in the map.
        /// </summary>
        private static Dictionary<string, MusicLoader> mMusicMap = new Dictionary<string, MusicLoader>();

        /// <summary>
        /// extensionType is appended to strFileName to form the resource name, e.g. "bgm" and
        /// ".ogg" give "bgm.ogg".
        /// </summary>
        public MusicLoader(string strFileName, string extensionType, AudioType audioType)
        {
            FileName = strFileName;
            m_extensionFmt = extensionType;
            m_extensionType = audioType;
        }
        public static bool CheckResNeedUpdate(string strFileName, string extensionType)
        {
            bool needDownLoad = WWWDownLoaderConfig.CheckResNeedUpdate(strFileName + extensionType);
            return needDownLoad;
        }
        /// <summary>
        /// Only fetches the file. The bundle from the finished download is unloaded together with
        /// its loaded assets and the download entry is removed, so this instance keeps no clip.
        /// </summary>
        public IEnumerator DownLoadMusicSync(bool threeD)
        {
            string strName = FileName + m_extensionFmt;
            bool needDownLoad = WWWDownLoaderConfig.CheckResNeedUpdate(strName);
            if (needDownLoad)
            {
                //用于下载Music
                DownLoadAudioExData daed = new DownLoadAudioExData(threeD, m_extensionType);
                DownLoadPack downloadPack = WWWDownLoader.InsertDownLoad(strName, CommonValue.NetMusicDir + strName, DownLoadAssetType.Audio, null, daed, DownLoadOrderType.Head);
                if (downloadPack != null)
                {
                    while (!downloadPack.AssetReady)
                        yield return null;

                    AssetBundle gtAssetBundle = downloadPack.Bundle;
                    if (gtAssetBundle != null)
                        gtAssetBundle.Unload(true);
                }
                WWWDownLoader.RemoveDownLoad(strName);
            }
            Messenger.Broadcast("LOAD_ONEASSET_FINISH", MessengerMode.DONT_REQUIRE_LISTENER);
        }
        public IEnumerator LoadMusicSync(bool threeD)
        {
            string strName = FileName + m_extensionFmt;
            bool needDownLoad = WWWDownLoaderConfig.CheckResNeedUpdate(strName);
            if (needDownLoad)
            {
                //用于下载Music
                DownLoadAudioExData daed = new DownLoadAudioExData(threeD, m_extensionType);
                DownLoadPack downloadPack = WWWDownLoader.InsertDownLoad(strName, CommonValue.NetMusicDir + strName, DownLoadAssetType.Audio, null, daed, DownLoadOrderType.Head);
                if (downloadPack != null)
                {
                    while (!downloadPack.AssetReady)
                        yield return null;

                    // m_IsReady is set only when a download pack came back; if InsertDownLoad
                    // returned null, this loader stays not ready.
                    m_AudioClip = downloadPack.Audio;

                    m_IsReady = true;
                }
                WWWDownLoader.RemoveDownLoad(strName);

                if (m_IsReleased)
                {
                    Realease();
                    m_IsReleased = false;
                }
            }
            else
            {
                // The map entry was added before its loader began reading. A second loader
                // arriving mid-read therefore waits here frame by frame until the first sets
                // m_IsReady, then copies its clip and flags.
                if (mMusicMap.ContainsKey(FileName))
                {
                    MusicLoader ml = mMusicMap[FileName];
                    while (ml.m_IsReady == false)
                        yield return null;
                    m_AudioClip = ml.m_AudioClip;
                    m_IsReady = ml.m_IsReady;
                    m_IsReleased = ml.m_IsReleased;

                }
                else
                {
                    // Registered before the read starts, so concurrent loaders of the same name
                    // find this entry and wait instead of reading again.
                    mMusicMap.Add(FileName, this);

                    var itor = LoadMusic(threeD);
                    while (itor.MoveNext())
                        yield return null;
                }
            }
            Messenger.Broadcast("LOAD_ONEASSET_FINISH", MessengerMode.DONT_REQUIRE_LISTENER);
        }


        private IEnumerator LoadMusic(bool threeD)
        {
            if (!string.IsNullOrEmpty(FileName))
            {
                string strMusicPath = CommonValue.MusicWWWDir + FileName + m_extensionFmt;
                string assetPath = CommonValue.MusicDir + FileName + m_extensionFmt;

                // assetPath is used only for the existence check. The file itself is read through
                // the WWW URL of the music directory, falling back to the built-in music URL when
                // the file is absent.
                if (!File.Exists(assetPath))
                {
                    strMusicPath = CommonValue.InMusicWWWDir + FileName + m_extensionFmt;
                }

                WWW www = null;
                using (www = new WWW(strMusicPath))
                {
                    while (!www.isDone)
                        yield return null;

                    if (string.IsNullOrEmpty(www.error))
                    {
                        // Loaded as a streamed clip, since the second GetAudioClip argument is
                        // true.
                        m_AudioClip = www.GetAudioClip(threeD, true, m_extensionType);
                    }
                    else
                    {
                        Debug.LogError(" Load Music failed:" + strMusicPath);
                    }

                    if (m_IsReleased)
                    {
                        Realease();
                        m_IsReleased = false;
                    }

                    // Set even after a failed read so that loaders waiting on this one stop
                    // waiting; they then copy a null clip.
                    m_IsReady = true;

                    www.Dispose();
                    www = null;
                    
                }
            }
        }
        public void Realease()
        {
            // Dropping the map entry for FileName makes a later LoadMusicSync of this name read
            // again instead of reusing a destroyed clip.
            if (mMusicMap.ContainsKey(FileName))
                mMusicMap.Remove(FileName);

            if (m_AudioClip != null)
            {
                UnityEngine.Object.Destroy(m_AudioClip);
                m_AudioClip = null;
            }
            WWWDownLoader.RemoveDownLoad(FileName + m_extensionFmt);

            m_IsReleased = true;
        }
    }
}
