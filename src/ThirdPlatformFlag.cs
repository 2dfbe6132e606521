/*
 * Static login flags for a third-party platform: player switch, guest account, and PUID.
 */
using System;

#region 公共变量定义

// 第三方平台登录PUID
public class ThirdPlatformFlag {

    public static bool s_bSwitchPlayer = false;  //是否切换了用户

    public static bool s_bisGuestAccount = false;   //因为台湾地区的PC客户端游客ID和百度其它地区一样，为了区分，所以设置成静态变量

    public static String s_PUID = string.Empty;
}

#endregion
