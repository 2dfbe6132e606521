using System.IO;
using PrideLor.Client.Data;
using UnityEngine;

namespace PrideLor.Client.Logic.Ress
{
    /// <summary>
    /// Loads the star show rules (key=value lines) into the star show tables.
    /// </summary>
    public class StarShowRulesLoader : TxtDataLoader
    {
        public override void LoadDataFromBuffer(byte[] bytes)
        {
            if (bytes != null && bytes.Length > 0)
            {
                StaticData.StarShowDataMgr.ParseRules(new MemoryStream(bytes));
            }
            else
            {
                Debug.LogError("StarShowRulesLoader, Load txt Error");
            }
        }
    }
}
