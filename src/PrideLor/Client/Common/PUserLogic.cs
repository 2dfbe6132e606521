// Stands in for the phone platform's user-centre SDK under the project's bridge: the internal
// platform has no account service, so the calls are only logged.
using UnityEngine;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// The project's bridge to the platform's user centre: the role's data for the platform, its
    /// level, the account manager and the visitor's account binding.
    /// </summary>
    public class PUserLogic
    {
        public static void SetPlatformUserInfo(string payment, string serverName, string roleID, string roleName, string roleLevel, string money, string group, string vipLevel, string roleCreateTime)
        {
            Debug.Log("Platform user " + roleID + " " + roleName + " level " + roleLevel + " on " + serverName);
        }

        public static void OnLevelUp(ushort level)
        {
            Debug.Log("Platform user level " + level);
        }

        public static void ShowAccountMgr(string puid, uint roleID)
        {
            Debug.Log("Platform account manager for " + puid + " role " + roleID);
        }

        public static void SendVisitorBindMessage()
        {
            Debug.Log("Platform visitor bind");
        }
    }
}
