using PrideLor.Client.Common;
using UnityEngine;

namespace PrideLor.Client.Data.Setting
{
    /// <summary>
    /// The client's system switches, read on first use from SystemSetting.ini beside Servers.ini.
    /// A key missing from the file gives the default written here.
    /// </summary>
    public class SystemSetting
    {
        private static XQIni s_SystemData = null;

        private static XQIni systemData
        {
            get
            {
                if (s_SystemData == null)
                {
                    s_SystemData = new XQIni();
                    s_SystemData.LoadIni(Application.streamingAssetsPath + "/SystemSetting.ini", false, false);
                }
                return s_SystemData;
            }
        }

        private static bool GetBool(string strSection, string strKey, bool bDefault)
        {
            return systemData.GetInt(strSection, strKey, bDefault ? 1 : 0) != 0;
        }

        public static bool IsWWWDownLoadOpen
        {
            get { return GetBool("System", "WWWDownLoad", false); }
        }

        /// <summary>
        /// Empty drum rounds in a row after which the heart-beat and rainbow modes re-align.
        /// </summary>
        public static int AdjustRound
        {
            get { return systemData.GetInt("System", "AdjustRound", 3); }
        }

        public static bool IsOpenCharge()
        {
            return GetBool("System", "OpenCharge", true);
        }

        public static bool IsExtraDownLoadOpened()
        {
            return GetBool("System", "ExtraDownLoad", false);
        }

        public static bool IsShowFrame()
        {
            return GetBool("System", "ShowFrame", false);
        }

        public static bool IsLogFile()
        {
            return GetBool("System", "LogFile", false);
        }

        /// <summary>
        /// Comma-separated names of the scenes that skip detection.
        /// </summary>
        public static string GetSceneIgnoreDetetion()
        {
            return systemData.GetString("System", "SceneIgnoreDetection", string.Empty);
        }

        /// <summary>
        /// The resource of the body part a role wears when nothing is on it, e.g. "Male_ItemCloth_Type_Skin".
        /// </summary>
        public static string GetInitEquipResStr(ItemCloth_Type type, bool isBoy)
        {
            return systemData.GetString("InitEquip", (isBoy ? "Male_" : "Female_") + type, string.Empty);
        }

        public static string GetInitChildEquipResStr(ChildItemType type, bool isBoy)
        {
            return systemData.GetString("InitChildEquip", (isBoy ? "Boy_" : "Girl_") + type, string.Empty);
        }

        /// <summary>
        /// -1 where the key has no level.
        /// </summary>
        public static int GetClothEffectLevel(string key)
        {
            return systemData.GetInt("ClothEffect", key, -1);
        }

        public static bool GetClothEffectHideAll()
        {
            return GetBool("ClothEffect", "HideAll", false);
        }

        public static string GetPhotoWallDownloadIP(string strDefault)
        {
            return systemData.GetString("PhotoWall", "DownloadIP", strDefault);
        }

        public static int GetPhotoWallDownloadPort(int nDefault)
        {
            return systemData.GetInt("PhotoWall", "DownloadPort", nDefault);
        }

        public static string GetPhotoWallUploadIP(string strDefault)
        {
            return systemData.GetString("PhotoWall", "UploadIP", strDefault);
        }

        public static int GetPhotoWallUploadPort(int nDefault)
        {
            return systemData.GetInt("PhotoWall", "UploadPort", nDefault);
        }
    }
}
