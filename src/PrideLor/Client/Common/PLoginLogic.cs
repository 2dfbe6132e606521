// Stands in for the phone platform's login SDK under the project's bridge: the platform hands no
// server list (the client takes its server from Servers.ini), and a finished login is logged only.
using UnityEngine;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// The project's bridge to the platform's login service: the server list it gives the login
    /// screen, and the word that a role has logged in.
    /// </summary>
    public class PLoginLogic
    {
        /// <summary>
        /// The server list as JSON; empty when the platform gives none.
        /// </summary>
        public static string GetServerInfo()
        {
            return string.Empty;
        }

        public static void DidLogin(uint roleID)
        {
            Debug.Log("PLoginLogic DidLogin " + roleID);
        }
    }
}
