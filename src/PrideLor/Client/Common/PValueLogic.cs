// Stands in for the phone platform's value store under the project's bridge: the values are kept
// in PlayerPrefs.
using UnityEngine;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// The project's bridge to the values the platform keeps for the game across runs: whether the
    /// user agreement was accepted.
    /// </summary>
    public class PValueLogic
    {
        private const string ACCEPT_AGREEMENT = "AcceptArgeement";

        public static bool AcceptArgeement
        {
            get { return PlayerPrefs.GetInt(ACCEPT_AGREEMENT, 0) != 0; }
            set
            {
                PlayerPrefs.SetInt(ACCEPT_AGREEMENT, value ? 1 : 0);
                PlayerPrefs.Save();
            }
        }
    }
}
