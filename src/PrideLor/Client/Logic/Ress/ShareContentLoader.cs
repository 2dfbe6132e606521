using System.IO;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using UnityEngine;

namespace PrideLor.Client.Logic.Ress
{
    /// <summary>
    /// Loads the share texts ([Text] and each platform's section) into ShareContentMgr.
    /// </summary>
    public class ShareContentLoader : TxtDataLoader
    {
        public override void LoadDataFromBuffer(byte[] bytes)
        {
            if (bytes != null && bytes.Length > 0)
            {
                ShareContentMgr.ParseShareConfig(new MemoryStream(bytes));
            }
            else
            {
                Debug.LogError("ShareContentLoader, Load txt Error");
            }
        }
    }
}
