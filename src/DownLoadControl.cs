/*
 * Prepares resource-version configuration before asset downloading, using one persistent instance
 * that coroutines and download callbacks share. LoadConfigVersion copies bundled client version
 * files into a writable folder when no copy exists there and parses them. It then requests the
 * server version file again and again until one download succeeds. The success callback parses
 * that file and starts LoadResVersionAsync, which queues a download for each config that needs an
 * update and reads a local copy of each one that does not. Once every config has been parsed,
 * versions are compared and LoadingMgr is notified. InitDownLoadControl must run first, or
 * StartDownloadConfig only logs.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Loading;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class DownLoadControl : MonoBehaviour
{
    /// <summary>
    /// Set true only when the server version file arrives with an empty error; the retry loop in
    /// LoadConfigVersion repeats until this is true.
    /// </summary>
    private bool m_GetConfigWWWSuc = false;
    /// <summary>
    /// Set by DownloadConfigVersionFinish on every response, failed or not, so the wait loop always
    /// resumes once the callback fires.
    /// </summary>
    private bool m_GetConfigWWWRes = false;
    /// <summary>
    /// Config names still waiting for server-side parsing; LoadResVersionAsync fills it and
    /// ParseServerResourcesConfig drains it, and its outer loop ends only when the list is empty.
    /// </summary>
    private List<string> m_listDownLoadConfig = new List<string>();
    /// <summary>
    /// Names of queued config downloads whose callbacks have not yet fired; DownloadConfigFinish
    /// removes each one.
    /// </summary>
    private List<string> m_WaitConfigWWWResList = new List<string>();
    /// <summary>
    /// Error texts already logged, so each distinct error is logged once until ClearError resets
    /// the list.
    /// </summary>
    private List<string> m_ErrorList = new List<string>();


    /// <summary>
    /// Assigned in Awake and cleared in OnDestroy, so it is null before InitDownLoadControl and
    /// after the object is destroyed.
    /// </summary>
    private static DownLoadControl mInstance = null;
    public static DownLoadControl downLoadControl
    {
        get
        {
            return mInstance;
        }
    }

    void Awake()
    {
        // Keeps the object across scene loads, so downloads and callbacks in progress survive a
        // scene change.
        GameObject.DontDestroyOnLoad(gameObject);
        mInstance = this;
    }

    void OnDestroy()
    {
        mInstance = null;
    }

    public static void InitDownLoadControl()
    {
        // A new GameObject starts active, so AddComponent runs Awake at once and mInstance is set
        // when this method returns.
        GameObject DownLoadObj = new GameObject();
        if (DownLoadObj != null)
        {
            DownLoadObj.name = "DownLoadControl";
            DownLoadObj.AddComponent<DownLoadControl>();
        }
        else
        {
            Debug.LogError("InitDownLoadControl faild. GameObjet can not be null.");
        }
    }

    public void CallBack_NetowrkType(string strType)
    {
        // Convert.ToInt32 throws on a non-numeric string, and the number must match a NetworkType
        // value.
        CommonValue.NetWorkType = (NetworkType)Convert.ToInt32(strType);
        WWWDownLoader.IgnoreDownLoad = false;

        if (PlayerSetting.AutoDownLoadNetWorkSetting == 0)
        {
            if (CommonValue.NetWorkType != NetworkType._Wifi)
            {
                WWWDownLoader.IsShowTipsBox = false;
            }
            else
            {
                WWWDownLoader.IsShowTipsBox = false;
            }
        }
        else
        {
            WWWDownLoader.IsShowTipsBox = false;
        }
    }


    #region DownLoadConfig
    /// <summary>
    /// Steps LoadConfigVersion by hand and yields null for each step, so it can be nested in a
    /// caller's coroutine and ends only when the inner routine ends. Any value the inner routine
    /// yields is replaced by a single frame wait.
    /// </summary>
    public static IEnumerator StartDownloadConfig()
    {
        if (mInstance != null)
        {
            IEnumerator itor = mInstance.LoadConfigVersion();
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        else
        {
            Debug.Log("DownLoadControl StartDownloadConfig,mInstance can not be null.");
        }
    }

    IEnumerator LoadConfigVersion()
    {
        // With WWW downloading switched off, no config is copied, parsed or requested, and
        // HasParseClientConfig stays unset.
        if (!SystemSetting.IsWWWDownLoadOpen)
        {
            yield break;
        }

        LoadingMgr.CheckResCheckConfig();

        // Both folders must exist before LoadData creates files in them.
        if (!Directory.Exists(CommonValue.ClientVerDir))
            Directory.CreateDirectory(CommonValue.ClientVerDir);

        if (!Directory.Exists(CommonValue.ServerVerDir))
            Directory.CreateDirectory(CommonValue.ServerVerDir);

        IEnumerator itor = null;

        string strFileInDir = CommonValue.InClientVerDir + CommonDef.SD_ASSETBUNDLE_CONFIGS_VERSION;
        string strFileDir = CommonValue.ClientVerDir + CommonDef.SD_ASSETBUNDLE_CONFIGS_VERSION;

        // Copies the bundled file only when no local copy exists, so a file written earlier is
        // kept. If the copy fails, the parse below is skipped.
        if (!File.Exists(strFileDir))
        {
            if (GlobalFunc.ExistInFile(CommonValue.InClientVerDir, CommonDef.SD_ASSETBUNDLE_CONFIGS_VERSION))
            {
                itor = LoadData(strFileInDir, strFileDir);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }

        //解析ClientVer.cfg
        if (File.Exists(strFileDir))
        {
            WWWDownLoaderConfig.ParseClientResourcesConfig(CommonValue.ClientVerDir, CommonDef.SD_ASSETBUNDLE_CONFIGS_VERSION);
        }

        // Repeats the same copy-then-parse step for each config listed in SD_ASSETBUNDLE_CONFIGS.
        for (int i = 0; i < CommonDef.SD_ASSETBUNDLE_CONFIGS.Length; i++)
        {
            string strConfigName = CommonDef.SD_ASSETBUNDLE_CONFIGS[i];
            strFileInDir = CommonValue.InClientVerDir + strConfigName;
            strFileDir = CommonValue.ClientVerDir + strConfigName;

            if (!File.Exists(strFileDir))
            {
                if (GlobalFunc.ExistInFile(CommonValue.InClientVerDir, strConfigName))
                {
                    itor = LoadData(strFileInDir, strFileDir);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
            }

            if (File.Exists(strFileDir))
            {
                WWWDownLoaderConfig.ParseClientResourcesConfig(CommonValue.ClientVerDir, strConfigName);
            }
        }

        // Set after all client files are handled; the server-side callbacks run CheckResVersion
        // only when this flag is set.
        WWWDownLoaderConfig.HasParseClientConfig = true;

        //请求下载远程ResVersion.cfg
        do
        {
            // Both flags are reset on each pass. A failed download, or a callback that receives no
            // DownLoadPack, leaves the success flag false and queues the request again.
            m_GetConfigWWWSuc = false;
            m_GetConfigWWWRes = false;

            //服务器的ResVersion.cfg,不使用多线程下载.
            WWWDownLoader.InsertDownLoadImmediate(CommonDef.SD_ASSETBUNDLE_CONFIGS_VERSION, CommonValue.NetVerDir + CommonDef.SD_ASSETBUNDLE_CONFIGS_VERSION, DownLoadAssetType.ConfigVersion, DownloadConfigVersionFinish, null, false);
            while (!m_GetConfigWWWRes)
            {
                yield return null;
            }
        } while (!m_GetConfigWWWSuc);
    }

    /// <summary>
    /// Started from DownloadConfigVersionFinish once the server version file has been parsed.
    /// </summary>
    void LoadResVersion()
    {
        StartCoroutine(LoadResVersionAsync());
    }

    /// <summary>
    /// Example with configs A and B, where only A needs an update: A is queued and added to the
    /// wait list. B is copied from the bundled server folder if missing, then parsed, which removes
    /// B from m_listDownLoadConfig. The loop then waits for A's callback. If A parses, the list is
    /// empty and the loop ends. If A failed, A stays pending and the next pass handles it again.
    /// </summary>
    IEnumerator LoadResVersionAsync()
    {
        LoadingMgr.CheckResDownloadConfig();

        for (int i = 0; i < CommonDef.SD_ASSETBUNDLE_CONFIGS.Length; i++)
        {
            m_listDownLoadConfig.Add(CommonDef.SD_ASSETBUNDLE_CONFIGS[i]);
        }

        string strFileInDir = null;
        string strFileDir = null;

        IEnumerator itor = null;

        List<string> needCheckList = new List<string>(CommonDef.SD_ASSETBUNDLE_CONFIGS);

        List<string> loopTempList = null;
        do
        {
            loopTempList = new List<string>();
            if (m_listDownLoadConfig != null)
            {
                loopTempList.AddRange(m_listDownLoadConfig);
            }

            // Entries can be removed from this list during the loop, through
            // ParseServerResourcesConfig.
            for (int i = 0; i < m_listDownLoadConfig.Count; i++)
            {
                string strResVer = m_listDownLoadConfig[i];

                if (WWWDownLoaderConfig.CheckResNeedUpdate(strResVer))
                {
                    m_WaitConfigWWWResList.Add(strResVer);

                    WWWDownLoader.InsertDownLoad(strResVer, CommonValue.NetVerDir + strResVer, DownLoadAssetType.ConfigText,
                        DownloadConfigFinish, null);
                }
                else
                {
                    strFileInDir = CommonValue.InServerVerDir + strResVer;
                    strFileDir = CommonValue.ServerVerDir + strResVer;

                    if (GlobalFunc.ExistInFile(CommonValue.InServerVerDir, strResVer)
                        && !File.Exists(strFileDir))
                    {
                        itor = LoadData(strFileInDir, strFileDir);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                    }

                    if (File.Exists(strFileDir))
                    {
                        // Reads with the project's charset, then hands the text to the local
                        // ParseServerResourcesConfig, which removes strResVer from the pending
                        // list.
                        using (StreamReader sr = new StreamReader(strFileDir, CommonFunc.GetCharsetEncoding()))
                        {
                            string gtStrData = sr.ReadToEnd();
                            ParseServerResourcesConfig(strResVer, gtStrData);

                            sr.Close();
                            sr.Dispose();
                        }
                    }
                    else
                    {
                        // The name stays in m_listDownLoadConfig, so the next pass of the outer
                        // loop tries it again.
                        Debug.Log("DownLoadControl LoadResVersion, Config is null. " + strFileDir);
                    }
                }
            }

            // 等待配置下载完成
            while (m_WaitConfigWWWResList.Count > 0)
            {
                yield return null;
            }


        } while (m_listDownLoadConfig.Count > 0);
    }

    /// <summary>
    /// Sets the response flag first, so the wait loop resumes on every outcome. Empty text counts
    /// as success and is only logged, and in that case LoadResVersion is not started. The callback
    /// is unregistered from WWWDownLoader at the end, whatever the result.
    /// </summary>
    void DownloadConfigVersionFinish(object assetPack)
    {
        m_GetConfigWWWRes = true;
        DownLoadPack tempAssetDownLoadInfo = assetPack as DownLoadPack;
        if (tempAssetDownLoadInfo != null)
        {
            if (string.IsNullOrEmpty(tempAssetDownLoadInfo.WWWError))
            {
                m_GetConfigWWWSuc = true;

                LoadingMgr.CheckResFinish();

                string config = tempAssetDownLoadInfo.AssetText;
                if (!string.IsNullOrEmpty(config))
                {
                    WWWDownLoaderConfig.ParseServerResourcesConfig(tempAssetDownLoadInfo.AssetInfo.m_strName, config);
                    if (WWWDownLoaderConfig.HasParseClientConfig)
                    {
                        WWWDownLoaderConfig.CheckResVersion();
                    }

                    for (int i = 0; i < CommonDef.SD_ASSETBUNDLE_CONFIGS.Length; i++)
                    {
                        string strResConfig = CommonDef.SD_ASSETBUNDLE_CONFIGS[i];
                        if (WWWDownLoaderConfig.CheckResNeedUpdate(strResConfig))
                        {
                            break;
                        }
                    }

                    LoadResVersion();
                }
                else
                {
                    Debug.Log("DownLoadControl DownloadConfigVersionFinish, Config is null. " + tempAssetDownLoadInfo.AssetInfo.m_strName);
                }
            }
            else
            {
                ShowError(tempAssetDownLoadInfo.WWWError);
            }

            WWWDownLoader.RemoveDownLoad(tempAssetDownLoadInfo.AssetInfo.m_strName, DownloadConfigVersionFinish);
        }
        else
        {
            Debug.LogError("DownloadConfigVersionFinish error, nothing to do.");
        }
    }

    /// <summary>
    /// Creates the list again if ClearError has reset it to null.
    /// </summary>
    private void ShowError(string error)
    {
        if (m_ErrorList == null)
        {
            m_ErrorList = new List<string>();
        }

        if (!m_ErrorList.Contains(error))
        {
            Debug.LogError(error);
            m_ErrorList.Add(error);
        }
    }

    private void ClearError()
    {
        if (m_ErrorList != null)
        {
            m_ErrorList = null;
        }
    }

    /// <summary>
    /// Removes the name from the wait list before checking the error, so the wait loop cannot stall
    /// on a failure. A failed name is not parsed and stays pending for another pass.
    /// </summary>
    void DownloadConfigFinish(object assetPack)
    {
        DownLoadPack tempAssetDownLoadInfo = assetPack as DownLoadPack;
        if (tempAssetDownLoadInfo != null)
        {
            m_WaitConfigWWWResList.Remove(tempAssetDownLoadInfo.AssetInfo.m_strName);

            if (string.IsNullOrEmpty(tempAssetDownLoadInfo.WWWError))
            {
                string config = tempAssetDownLoadInfo.AssetText;
                ParseServerResourcesConfig(tempAssetDownLoadInfo.AssetInfo.m_strName, config);
            }
            else
            {
                ShowError(tempAssetDownLoadInfo.WWWError);
            }

            WWWDownLoader.RemoveDownLoad(tempAssetDownLoadInfo.AssetInfo.m_strName, DownloadConfigFinish);
        }
        else
        {
            Debug.LogError("DownloadConfigFinish error, nothing to do.");
        }
    }

    /// <summary>
    /// Empty data still removes the key, so a blank file counts as done. When the last key is
    /// removed, versions are compared if client configs were parsed, the server flag is set,
    /// LoadingMgr is told checking has finished, and logged errors are reset.
    /// </summary>
    void ParseServerResourcesConfig(string strKey, string strData)
    {
        if (m_listDownLoadConfig.Contains(strKey))
        {
            m_listDownLoadConfig.Remove(strKey);
        }
        else
        {
            Debug.Log("There is no config");
        }

        if (!string.IsNullOrEmpty(strData))
        {
            WWWDownLoaderConfig.ParseServerResourcesConfig(strKey, strData);
        }
        else
        {
            Debug.Log("DownLoadControl DownloadConfigFinish, Config is null: " + strKey);
        }


        if (m_listDownLoadConfig.Count == 0)
        {
            if (WWWDownLoaderConfig.HasParseClientConfig)
            {
                WWWDownLoaderConfig.CheckResVersion();
            }

            WWWDownLoaderConfig.HasParseServerConfig = true;

            LoadingMgr.CheckResFinish();
            ClearError();
        }
    }
    #endregion

    /// <summary>
    /// Reads inFile through WWW, using the path form from GetCorrectWWWDir, and waits one frame per
    /// check. On an error it only logs and writes nothing, so callers skip parsing. On success it
    /// overwrites outFile with the raw bytes.
    /// </summary>
    IEnumerator LoadData(string inFile, string outFile)
    {
        WWW www;
        string wwwPath = CommonFunc.GetCorrectWWWDir(null, inFile);
        using (www = new WWW(wwwPath))
        {
            while (!www.isDone)
            {
                yield return null;
            }

            if (www.error != null)
            {
                Debug.LogError(www.error);
                Debug.LogError("VersionConfig Load Error! AssetPath : " + wwwPath);
            }
            else
            {
                using (FileStream fs = new FileStream(outFile, FileMode.Create))
                {
                    byte[] gtBytes = www.bytes;
                    fs.Write(gtBytes, 0, gtBytes.Length);
                    fs.Close();
                }
            }

            www.Dispose();
            www = null;
        }
    }
}
