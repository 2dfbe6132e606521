/*
 * Hands the tips table's raw bytes to SystemTips.ParseTips through a memory stream. When the
 * buffer is null or empty, it logs an error instead and parses nothing.
 */
using System.IO;
using PrideLor.Client.Data;
using UnityEngine;

namespace PrideLor.Client.Data.Tips
{
    /// <summary>
    /// Loads the tips table into SystemTips.
    /// </summary>
    public class SystemTipsLoader : TxtDataLoader
    {
        public override void LoadDataFromBuffer(byte[] bytes)
        {
            if (bytes != null && bytes.Length > 0)
            {
                SystemTips.ParseTips(new MemoryStream(bytes));
            }
            else
            {
                Debug.LogError("SystemTipsLoader, Load txt Error");
            }
        }
    }
}
