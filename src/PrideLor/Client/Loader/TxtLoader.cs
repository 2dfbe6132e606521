using PrideLor.Client.Common;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PrideLor.Client.Loader
{
	public class TxtLoader
	{
		/// <summary>
		/// Stays null until a load succeeds and again after ReleaseTxtLoader; a failed local load
		/// leaves whatever value it held before.
		/// </summary>
		private byte[] m_txtBytes;

		/// <summary>
		/// Each plain directory is a file-system path used for File.Exists and each WWW directory
		/// is the matching URI prefix; both are joined to the file name by plain concatenation, so
		/// they must end with a separator.
		/// </summary>
		private string m_AssetDir = string.Empty;
		private string m_AssetWWWDir = string.Empty;
        private string m_inAssetDir = string.Empty;
		private string m_inAssetWWWDir = string.Empty;
		private string m_netAssetDir = string.Empty;//Url配置表地址
		private string m_FileName = string.Empty;
		
		public TxtLoader( string assetDir, string assetWWWDir, string inAssetDir, string inAssetWWWDir, string netAssetDir,  string fileName )
		{
			m_AssetDir = assetDir;
			m_AssetWWWDir = assetWWWDir;
			m_inAssetDir = inAssetDir;
			m_inAssetWWWDir = inAssetWWWDir;
			m_netAssetDir = netAssetDir;
			m_FileName = fileName;
		}

        public byte[] TxtBytes
        {
            get { return this.m_txtBytes; }
        }

		public IEnumerator LoadTxtConfig()
		{
            if (WWWDownLoaderConfig.CheckResNeedUpdate(m_FileName))
			{
                // The download URL is the network directory plus the file name; if no pack comes
                // back the bytes stay unchanged, but the queue entry is still removed below.
                DownLoadPack pack = WWWDownLoader.InsertDownLoad(m_FileName, m_netAssetDir + m_FileName, DownLoadAssetType.Txt, null, null, DownLoadOrderType.Head);
                if (pack != null)
                {
                    // Polls once per frame until the download pack reports its data ready.
                    while (!pack.AssetReady)
                    {
                        yield return null;
                    }
                    m_txtBytes = pack.DataBytes;

                }
                    WWWDownLoader.RemoveDownLoad(m_FileName, null);
				
            }
            else
            {
                string uri = m_AssetWWWDir + m_FileName;
                string localpath= m_AssetDir + m_FileName;
                // Only the writable copy's existence is checked; when it is missing, both the URI
                // and the path switch to the in-package directory.
                if (!File.Exists(localpath))
				{
                    uri = m_inAssetWWWDir + m_FileName;
                    localpath = m_inAssetDir + m_FileName;

				}

                var www = new WWW(uri);
                using (var assetBundleWww = www)
                {
                    while (!www.isDone)
                    {
                        yield return null;
                    }
                    // An error is only logged and the bytes are left as they were, so the
                    // coroutine still ends normally.
                    if (assetBundleWww.error != null)
                    {
                        Debug.LogError(assetBundleWww.error);
                        Debug.LogError("StaticData Load Error! AssetName : " + m_FileName);
                    }
                    else
                    {
                        this.m_txtBytes = www.bytes;
                    }
                    www.Dispose();
                    www = null;
                }

			}

		}

        public void ReleaseTxtLoader()
        {
            this.m_txtBytes = null;
        }


	}

}
