// Stands in for the phone platform's extra-package SDK under the project's bridge: the game runs
// from the whole package, so there is never a newer extra package and nothing to download.
using UnityEngine;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// The project's bridge to the platform's download of the extra resource package.
    /// </summary>
    public class PExtraResLogic : IPExtraResLogic
    {
        public static readonly PExtraResLogic Instance = new PExtraResLogic();

        public string GetLastestVersion()
        {
            return "0";
        }

        public bool HasNewExtra()
        {
            return false;
        }

        public void DownloadExtra()
        {
            Debug.Log("PExtraResLogic.DownloadExtra");
        }

        public string GetSize()
        {
            return "0";
        }
    }
}
