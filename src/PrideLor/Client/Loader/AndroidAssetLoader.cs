/*
 * Load is a coroutine that clears the shared static Bytes, fetches inAssetWWWDir + fileName with
 * WWW, and yields once per frame until the fetch is done. It stores the result in Bytes only when
 * there is no error and the data is non-empty, so callers should read Bytes after the coroutine
 * finishes. Because Bytes is static, a second load overwrites the first.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

namespace PrideLor.Client.Loader
{
    public class AndroidAssetLoader
    {
        private static byte[] m_Bytes = null;
        public static byte[] Bytes
        {
            get
            {
                return m_Bytes;
            }
        }

        public static void Release()
        {
            m_Bytes = null;
        }

        public static IEnumerator Load(string inAssetWWWDir, string fileName)
        {
            m_Bytes = null;

            WWW www = null;
            byte[] bytes = null;
            // The directory is concatenated directly, so it must already end with a path
            // separator.
            string assetWWWPath = inAssetWWWDir + fileName;
            using (www =  new WWW(assetWWWPath))
            {
                while (!www.isDone)
                {
                    yield return null;
                }
                if (www.error != null)
                {
                    Debug.LogError(www.error);
                    Debug.LogError("AndroidAssetLoader Load Error! AssetName : " + fileName);
                }
                else
                {
                    bytes = www.bytes;
                }

                www.Dispose();
                www = null;
            }
            // An empty download is treated as a failure: the error is logged and Bytes stays null.
            if (bytes != null && bytes.Length != 0)
            {
                m_Bytes = bytes;
            }
            else
            {
                Debug.LogError("AndroidAssetLoader Load Error");
            }
        }
    }
}
