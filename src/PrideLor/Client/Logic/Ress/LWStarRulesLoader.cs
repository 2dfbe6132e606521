using System.Text;
using PrideLor.Client.Data;
using UnityEngine;

namespace PrideLor.Client.Logic.Ress
{
    /// <summary>
    /// Loads the star help text that the star screen's help panel shows.
    /// </summary>
    public class LWStarRulesLoader : TxtDataLoader
    {
        public override void LoadDataFromBuffer(byte[] bytes)
        {
            if (bytes != null && bytes.Length > 0)
            {
                StaticData.LWStarDataMgr.HelpDoc = Encoding.UTF8.GetString(bytes);
            }
            else
            {
                Debug.LogError("LWStarRulesLoader, Load txt Error");
            }
        }
    }
}
