using System.Text;
using PrideLor.Client.Data;
using UnityEngine;

namespace PrideLor.Client.Logic.Ress
{
    /// <summary>
    /// Loads the dance group idol help text that the idol screen's help panel shows.
    /// </summary>
    public class DanceGroupIdolRulesLoader : TxtDataLoader
    {
        public override void LoadDataFromBuffer(byte[] bytes)
        {
            if (bytes != null && bytes.Length > 0)
            {
                StaticData.LWStarDataMgr.DanceGroupHelpDoc = Encoding.UTF8.GetString(bytes);
            }
            else
            {
                Debug.LogError("DanceGroupIdolRulesLoader, Load txt Error");
            }
        }
    }
}
