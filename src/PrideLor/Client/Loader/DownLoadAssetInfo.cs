/*
 * Plain mutable record for one downloadable asset: its name, MD5, URL, owning config, size and a
 * callback.
 */
using UnityEngine;
using PrideLor.Client.Common;

namespace PrideLor.Client.Loader{
	public class DownLoadAssetInfo {
		/// <summary>
		/// String fields start empty rather than null.
		/// </summary>
		public string m_strName = string.Empty;
		public string m_strMD5	= string.Empty;
		public string m_strFileUrl = string.Empty;
		public string m_strBelongConfig = string.Empty;
        public long  m_nSize = 0;
        public Callback<object> m_callBack = null;
	};
}
