using System.Collections.Generic;
using PrideLor.Client.Common;
using UnityEngine;

namespace PrideLor.Client.Loader
{
    /// <summary>
    /// Downloads resources from the resource server, a few at a time, in queue order. A download
    /// put at the head starts before those waiting. Each download is a DownLoadPack, kept by name
    /// until RemoveDownLoad; a second insert of the same name shares it.
    /// </summary>
    public class WWWDownLoader : MonoBehaviour
    {
        public static bool IsShowTipsBox = false;

        public static bool IgnoreDownLoad = true;

        private const int MaxRunning = 3;

        private static bool s_bStopped = false;
        private static WWWDownLoader s_Runner = null;
        private static Dictionary<string, DownLoadPack> s_Packs = new Dictionary<string, DownLoadPack>();
        private static List<DownLoadPack> s_Queue = new List<DownLoadPack>();

        /// <summary>
        /// Makes the object that runs the downloads. Each download names its whole url, so the
        /// server's url and the memory size are not kept.
        /// </summary>
        public static void InitWWWDownLoader(string url, long memorySize)
        {
            Run();
        }

        public static DownLoadPack InsertDownLoad(string name, string url, DownLoadAssetType type)
        {
            return InsertDownLoad(name, url, type, null, null, DownLoadOrderType.AfterRunning);
        }

        public static DownLoadPack InsertDownLoad(string name, string url, DownLoadAssetType type, Callback<object> callBack, object exData)
        {
            return InsertDownLoad(name, url, type, callBack, exData, DownLoadOrderType.AfterRunning);
        }

        public static DownLoadPack InsertDownLoad(string name, string url, DownLoadAssetType type, Callback<object> callBack, object exData, DownLoadOrderType order)
        {
            DownLoadPack pack = null;
            if (!s_Packs.TryGetValue(name, out pack))
            {
                pack = new DownLoadPack();
                pack.AssetInfo.m_strName = name;
                pack.AssetInfo.m_strFileUrl = url;
                pack.AssetType = type;
                pack.ExData = exData;
                s_Packs.Add(name, pack);
                if (order == DownLoadOrderType.Head)
                {
                    s_Queue.Insert(0, pack);
                }
                else
                {
                    s_Queue.Add(pack);
                }
            }
            if (callBack != null)
            {
                pack.m_FinishCallBacks.Add(callBack);
            }
            Run();
            return pack;
        }

        /// <summary>
        /// Starts at once, ahead of the queue and of the running limit.
        /// </summary>
        public static DownLoadPack InsertDownLoadImmediate(string name, string url, DownLoadAssetType type, Callback<object> callBack, object exData, bool bShowTips)
        {
            DownLoadPack pack = InsertDownLoad(name, url, type, callBack, exData, DownLoadOrderType.Head);
            pack.Start();
            return pack;
        }

        public static void RemoveDownLoad(string name)
        {
            RemoveDownLoad(name, null);
        }

        /// <summary>
        /// Drops the callback; the download itself is dropped with its last callback (or at once
        /// when none is given).
        /// </summary>
        public static void RemoveDownLoad(string name, Callback<object> callBack)
        {
            DownLoadPack pack = null;
            if (!s_Packs.TryGetValue(name, out pack))
            {
                return;
            }
            if (callBack != null)
            {
                pack.m_FinishCallBacks.Remove(callBack);
            }
            if (callBack == null || pack.m_FinishCallBacks.Count == 0)
            {
                pack.Stop();
                s_Packs.Remove(name);
                s_Queue.Remove(pack);
            }
        }

        public static void StopLoad(string name)
        {
            DownLoadPack pack = null;
            if (s_Packs.TryGetValue(name, out pack))
            {
                pack.Stop();
            }
        }

        public static void StopAll()
        {
            s_bStopped = true;
            foreach (DownLoadPack pack in s_Queue)
            {
                pack.Stop();
            }
        }

        public static void ReStartAll()
        {
            s_bStopped = false;
            Run();
        }

        private static void Run()
        {
            if (s_Runner == null)
            {
                GameObject go = new GameObject("WWWDownLoader");
                GameObject.DontDestroyOnLoad(go);
                s_Runner = go.AddComponent<WWWDownLoader>();
            }
            if (s_bStopped)
            {
                return;
            }
            // A finish callback may remove its download, so the queue is walked on a copy.
            int running = 0;
            foreach (DownLoadPack pack in s_Queue.ToArray())
            {
                if (!pack.AssetReady && (pack.IsRunning || running < MaxRunning))
                {
                    pack.Start();
                    ++running;
                }
            }
        }

        private void Update()
        {
            Run();
        }
    }
}
