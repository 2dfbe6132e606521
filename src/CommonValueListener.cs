/*
 * Connects each callback slot on CommonValue to a local helper or to a method on PCommonLogic,
 * PAutoUpdateLogic or PUserLogic, so code that reads CommonValue gets platform, storage, update,
 * audio, UI and server-setting values through delegates. The slots are filled only as a side
 * effect of reading RegistListener, which returns a fixed status string. That property must be
 * read before any of these CommonValue callbacks is invoked, or the slots keep whatever they held
 * before.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Setting;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic.Third;
using UnityEngine;

public class CommonValueListener
{
    /// <summary>
    /// A getter with side effects: every read reassigns all eighteen slots, so a repeated read just
    /// replaces them with equivalent delegates.
    /// </summary>
    static public string RegistListener
    {
        get
        {
            CommonValue.StorageRootDirCB = new CallbackReturn<string>(PCommonLogic.GetAndroidSDCardDir);
            CommonValue.StorageDirCB = new CallbackReturn<string>(PCommonLogic.GetStorageDir);
            CommonValue.PhoneOSCB = new CallbackReturn<Phone_OS>(GetPhoneOS);
            CommonValue.StorageNetWorkTypeCB = new CallbackReturn<string>(PAutoUpdateLogic.GetNetWorkType);
            CommonValue.IsNewPackage = new CallbackReturn<bool>(PAutoUpdateLogic.IsBasicPackage);
            CommonValue.PackageSizeCB = new CallbackReturn<string>(PAutoUpdateLogic.GetExtraPackageSize);
            CommonValue.ChargeVersionCB = new CallbackReturn<Version_Type>(GetChargeVersion);
            CommonValue.AudioTypeCB = new CallbackReturn<AudioType>(GetAudioType);
            CommonValue.AudioExtensionTypeCB = new CallbackReturn<string>(GetAudioExtensionType);
            CommonValue.IOSVersionCB = new CallbackReturn<Version_IOS_Type>(GetIOSVersion);
            CommonValue.ClearFontCB = new Callback(ClearFont);
            CommonValue.GetAtlasMatCB = new CallbackReturn<Material, GameObject>(GetAtlasMat);
            CommonValue.ServerSettingDownloadIPCB = new CallbackReturn<string>(GetServerSettingDownloadIP);
            CommonValue.ServerSettingDownloadPortCB = new CallbackReturn<int>(GetServerSettingDownloadPort);
            CommonValue.ThirdDataServerIdCB = new CallbackReturn<string>(GetThirdDataServerId);
            CommonValue.ExtraResLogicCB = new CallbackReturn<IPExtraResLogic>(GetExtraResLogic);
            CommonValue.PlatformIDCB = new CallbackReturn<Platform_Type>(GetPlatformID);
            CommonValue.SendVisitorBindMessage = new Callback(PUserLogic.SendVisitorBindMessage);
            return "Regist CommonValue success.";
        }
    }

    static Platform_Type GetPlatformID()
    {
        return PCommonLogic.PlatformID;
    }

    static IPExtraResLogic GetExtraResLogic()
    {
        return PExtraResLogic.Instance;
    }

    /// <summary>
    /// These helpers return fixed values (Android, Free, MPEG, the ".smp" extension, Official)
    /// whatever device the code runs on.
    /// </summary>
    static Phone_OS GetPhoneOS()
    {
        Phone_OS os = Phone_OS.Android;
        return os;
    }

    static Version_Type GetChargeVersion()
    {
        Version_Type version = Version_Type.Free;
        return version;
    }

    static AudioType GetAudioType()
    {
	return AudioType.MPEG;
    }

    static string GetAudioExtensionType()
    {
        return ".smp";
    }

    static Version_IOS_Type GetIOSVersion()
    {
        Version_IOS_Type version = Version_IOS_Type.Official;
        return version;
    }

    static void ClearFont()
    {
        UIFont.ClearDynamicFontImmediate();
    }

    /// <summary>
    /// Yields the atlas sprite material only when the object has a UIAtlas that has no replacement;
    /// a missing component or a set replacement gives null.
    /// </summary>
    static Material GetAtlasMat(GameObject go)
    {
        UIAtlas uiAtlas = go.GetComponent<UIAtlas>();
        if (uiAtlas != null && uiAtlas.replacement == null)
        {
            return uiAtlas.spriteMaterial;
        }
        return null;
    }

    /// <summary>
    /// These read ServerSetting and ThirdData at call time, so callers see later changes to those
    /// values.
    /// </summary>
    static string GetServerSettingDownloadIP()
    {
        return ServerSetting.DownloadIP;
    }

    static int GetServerSettingDownloadPort()
    {
        return ServerSetting.DownloadPort;
    }

    static string GetThirdDataServerId()
    {
        return ThirdData.m_ServerId;
    }
}
