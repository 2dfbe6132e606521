/*
 * Every property calls its callback again on each read, so a change the platform or settings make
 * shows up at once, and nothing is cached except the network type. Invoking a callback that has
 * not been set throws NullReferenceException, so no property may be read before the callbacks are
 * installed. Paths are joined by plain string concatenation: the storage callbacks must return
 * folders that end in a separator. InDir uses the package's streaming assets path, and NetDir
 * builds a plain http URL from the download host and port.
 */
using System;
using UnityEngine;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// The client's shared values. The platform and the settings answer through the callbacks
    /// that CommonValueListener.RegistListener installs; the folders are made from them: the
    /// storage folder for what the client writes, the package's streaming assets for what it
    /// ships with, and the download server for what it fetches.
    /// </summary>
    public static class CommonValue
    {
        /// <summary>
        /// Feeds only LogDir; every other written folder hangs off StorageDirCB.
        /// </summary>
        public static CallbackReturn<string> StorageRootDirCB;
        public static CallbackReturn<string> StorageDirCB;
        public static CallbackReturn<Phone_OS> PhoneOSCB;
        public static CallbackReturn<string> StorageNetWorkTypeCB;
        /// <summary>
        /// True selects Package_Type.New, false selects Package_Type.All, through s_PackageType.
        /// </summary>
        public static CallbackReturn<bool> IsNewPackage;
        public static CallbackReturn<string> PackageSizeCB;
        public static CallbackReturn<Version_Type> ChargeVersionCB;
        public static CallbackReturn<AudioType> AudioTypeCB;
        public static CallbackReturn<string> AudioExtensionTypeCB;
        public static CallbackReturn<Version_IOS_Type> IOSVersionCB;
        public static Callback ClearFontCB;
        public static CallbackReturn<Material, GameObject> GetAtlasMatCB;
        public static CallbackReturn<string> ServerSettingDownloadIPCB;
        public static CallbackReturn<int> ServerSettingDownloadPortCB;
        public static CallbackReturn<string> ThirdDataServerIdCB;
        public static CallbackReturn<IPExtraResLogic> ExtraResLogicCB;
        public static CallbackReturn<Platform_Type> PlatformIDCB;
        public static Callback SendVisitorBindMessage;

        /// <summary>
        /// None means the value has not been read yet; once the callback has been parsed into
        /// something else, it is kept.
        /// </summary>
        private static NetworkType s_NetWorkType = NetworkType.None;

        /// <summary>
        /// The basic package holds only the new resources; the rest download when needed.
        /// </summary>
        public static Package_Type s_PackageType
        {
            get { return IsNewPackage() ? Package_Type.New : Package_Type.All; }
        }

        public static Phone_OS PhoneOS { get { return PhoneOSCB(); } }
        public static string PackageSize { get { return PackageSizeCB(); } }
        public static Version_Type ChargeVersion { get { return ChargeVersionCB(); } }
        public static AudioType AudioType { get { return AudioTypeCB(); } }
        public static string AudioExtensionType { get { return AudioExtensionTypeCB(); } }
        public static IPExtraResLogic ExtraResLogic { get { return ExtraResLogicCB(); } }
        public static Platform_Type PlatformID { get { return PlatformIDCB(); } }

        /// <summary>
        /// Until the platform reports a change, the network the storage callback names (by name
        /// or number).
        /// </summary>
        public static NetworkType NetWorkType
        {
            get
            {
                // Enum.TryParse takes a member name, matched with case, or a number. While the
                // stored value stays None, each read asks the callback again, and setting None
                // through the setter starts that over.
                if (s_NetWorkType == NetworkType.None && StorageNetWorkTypeCB != null)
                {
                    Enum.TryParse(StorageNetWorkTypeCB(), out s_NetWorkType);
                }
                return s_NetWorkType;
            }
            set { s_NetWorkType = value; }
        }

        // What the client writes.
        public static string ConfDir { get { return StorageDirCB(); } }
        /// <summary>
        /// With StorageRootDirCB returning "Root/", this gives "Root/Log/"; the other written
        /// folders go under StorageDirCB the same way, for example "Store/Image/".
        /// </summary>
        public static string LogDir { get { return StorageRootDirCB() + "Log/"; } }
        public static string ImageDir { get { return StorageDirCB() + "Image/"; } }
        public static string ImageWWWDir { get { return WWWDir(ImageDir); } }
        public static string ClientVerDir { get { return StorageDirCB() + "ClientVer/"; } }
        public static string ServerVerDir { get { return StorageDirCB() + "ServerVer/"; } }
        public static string StaDataDir { get { return StorageDirCB() + "StaticData/"; } }
        public static string StaDataWWWDir { get { return WWWDir(StaDataDir); } }
        public static string MusicDir { get { return StorageDirCB() + "Music/"; } }
        public static string MusicWWWDir { get { return WWWDir(MusicDir); } }
        public static string MaterialDir { get { return StorageDirCB() + "Material/"; } }
        public static string ExtraDir { get { return StorageDirCB() + "Extra/"; } }
        public static string EffectDir { get { return StorageDirCB() + "Effect/"; } }

        // What the package ships with.
        public static string InClientVerDir { get { return InDir("ClientVer/"); } }
        public static string InServerVerDir { get { return InDir("ServerVer/"); } }
        public static string InStaDataDir { get { return InDir("StaticData/"); } }
        public static string InStaDataWWWDir { get { return WWWDir(InStaDataDir); } }
        public static string InMusicWWWDir { get { return WWWDir(InDir("Music/")); } }
        public static string InMaterialDir { get { return InDir("Material/"); } }
        public static string InBoneWWWDir { get { return WWWDir(InDir("Bone/")); } }
        public static string InExtraDir { get { return InDir("Extra/"); } }
        public static string InEffectDir { get { return InDir("Effect/"); } }

        // What the download server holds.
        public static string NetVerDir { get { return NetDir("ServerVer/"); } }
        public static string NetStaDataDir { get { return NetDir("StaticData/"); } }
        public static string NetMusicDir { get { return NetDir("Music/"); } }
        public static string NetExtraDir { get { return NetDir("Extra/"); } }
        public static string NetEffectDir { get { return NetDir("Effect/"); } }

        private static string InDir(string name)
        {
            return Application.streamingAssetsPath + "/" + name;
        }

        private static string WWWDir(string dir)
        {
            return CommonFunc.GetCorrectWWWDir(dir, string.Empty);
        }

        private static string NetDir(string name)
        {
            return "http://" + ServerSettingDownloadIPCB() + ":" + ServerSettingDownloadPortCB() + "/" + name;
        }
    }
}
