// Stands in for the phone platform's update SDK under the project's bridge: the game is the whole
// package on a desktop network, resources come from the download server that Servers.ini names,
// and the package download is logged only.
using PrideLor.Client.Data.Setting;
using UnityEngine;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// The project's bridge to the platform's update service: the package the game runs from, the
    /// network it is on, where resources download from, and the download of the whole package.
    /// </summary>
    public class PAutoUpdateLogic
    {
        public static bool IsBasicPackage()
        {
            return false;
        }

        public static string GetExtraPackageSize()
        {
            return "0";
        }

        public static string GetNetWorkType()
        {
            return NetworkType._Wifi.ToString();
        }

        /// <summary>
        /// The resource server is the download server of Servers.ini, the one the client's
        /// download folders name.
        /// </summary>
        public static string GetResDownLoadURL()
        {
            return "http://" + ServerSetting.DownloadIP + ":" + ServerSetting.DownloadPort + "/";
        }

        /// <summary>
        /// The device's memory in bytes; the stand-in device has 1 GB.
        /// </summary>
        public static long GetMemorySize()
        {
            return 1024L * 1024L * 1024L;
        }

        public static void DownloadPackage()
        {
            Debug.Log("Platform update: download of the whole package asked for");
        }
    }
}
