/*
 * Tracks avatar widgets by role ID so one server photo-info reply updates every widget shown for
 * that role. RegisterPhoto stores a widget, marks it waiting, and sends GetPhotoInfoReq unless a
 * request for that role is already recorded in s_RequireList. The three-argument UnRegisterPhoto
 * applies the reply's gene-based ugly photo and head border to all stored widgets, then clears the
 * pending mark. The two-argument overload detaches a single widget. All state is static and
 * shared, and ClearData empties both collections.
 */
using System;
using System.Collections.Generic;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Player;
using PrideLor.Client.Common;

/// <summary>
/// 玩家头像管理器。头像需要统一注册管理。
/// </summary>
public static class GlobUIPhotoManager {

    /// <summary>
    /// 注册的玩家头像
    /// </summary>
    private static Dictionary<uint, List<Glob_UIPhoto>> sPhotoDic = new Dictionary<uint, List<Glob_UIPhoto>>();
    /// <summary>
    /// 已请求未返回，不要重复请求
    /// </summary>
    private static List<uint> s_RequireList = new List<uint>();
    /// <summary>
    /// 临时表示是否显示丑照
    /// </summary>
    private static bool sTempShowUgly = false;
    /// <summary>
    /// 临时表示丑照名称
    /// </summary>
    private static string sTempUglyPhotoName = null;


    /// <summary>
    /// 清空数据
    /// </summary>
    public static void ClearData()
    {
        if (sPhotoDic != null)
        {
            sPhotoDic.Clear();
        }

        if (s_RequireList != null)
        {
            s_RequireList.Clear();
        }
    }


   

    /// <summary>
    /// 注册玩家头像。
    /// </summary>
    /// <param name="roleId">玩家ID</param>
    /// <param name="photo">玩家头像对象</param>
    public static void RegisterPhoto(uint roleId,Glob_UIPhoto photo)
	{
        // A null photo is not stored, but it still triggers the request below if none is pending
        // for the role.
        if (photo != null)
        {
            // The widget stays waiting until the three-argument UnRegisterPhoto delivers this
            // role's info.
            photo.IsWaiting = true;

            List<Glob_UIPhoto> listPhoto = null;
            if (sPhotoDic.TryGetValue(roleId, out listPhoto))
            {
                listPhoto.Add(photo);
            }
            else
            {
                listPhoto = new List<Glob_UIPhoto>();
                listPhoto.Add(photo);
                sPhotoDic.Add(roleId, listPhoto);
            }
        }

        //请求获取玩家头像信息
        if (!s_RequireList.Contains(roleId))
        {
            RequirePhotoInfo(roleId);

            s_RequireList.Add(roleId);
        }

        ResetValue();
    }

    /// <summary>
    /// 反注册玩家头像。
    /// </summary>
    /// <param name="roleId"></param>
    /// <param name="geneId"></param>
    /// <param name="headBorderId"></param>
    public static void UnRegisterPhoto(uint roleId, ushort geneId,ushort headBorderId)
    {
        List<Glob_UIPhoto> listPhoto = null;
        if (sPhotoDic.TryGetValue(roleId, out listPhoto))
        {
            if (listPhoto != null && listPhoto.Count > 0)
            {
                //表示玩家身上基因的丑照类型
                if (geneId == 0)
                {
                    sTempShowUgly = false;
                }
                else
                {
                    sTempShowUgly = true;
                    sTempUglyPhotoName = LWStarDataMgr.GetGeneEffectParam(geneId, !(listPhoto[0].SexType == Sex_Type.Male));
                }

                for (int i = 0; i < listPhoto.Count; ++i)
                {
                    listPhoto[i].IsWaiting = false;
                    listPhoto[i].IsShowUglyPhoto = sTempShowUgly;
                    listPhoto[i].UglyPhotoName = sTempUglyPhotoName;
                    listPhoto[i].HeadBorderID = headBorderId;
                }
            }
        }

        // Clearing the pending mark lets a later RegisterPhoto for this role send a fresh request.
        if (s_RequireList.Contains(roleId))
        {
            s_RequireList.Remove(roleId);
        }

        ResetValue();
    }

    /// <summary>
    /// 注销玩家头像。
    /// </summary>
    /// <param name="roleId">玩家ID</param>
    /// <param name="photo">玩家头像对象</param>
    public static void UnRegisterPhoto(uint roleId, Glob_UIPhoto photo)
    {
        List<Glob_UIPhoto> listPhoto = null;
        if (sPhotoDic.TryGetValue(roleId, out listPhoto))
        {
            if (listPhoto != null)
            {
                for (int i = 0; i < listPhoto.Count; ++i)
                {
                    if (listPhoto.Contains(photo))
                    {
                        listPhoto.Remove(photo);
                    }
                }
            }

            // Once the last widget is detached, the role is removed so the dictionary holds only
            // roles with widgets.
            if (listPhoto.Count == 0)
            {
                sPhotoDic.Remove(roleId);
            }
        }

        ResetValue();
    }

    /// <summary>
    /// 刷新已注册玩家头像。
    /// </summary>
    /// <param name="roleId"></param>
    public static void RefreshRegisteredPhoto(uint roleId)
    {
        List<Glob_UIPhoto> listPhoto = null;
        if (sPhotoDic.TryGetValue(roleId, out listPhoto))
        {
            if (listPhoto != null && listPhoto.Count > 0)
            {
                for (int i = 0; i < listPhoto.Count; ++i)
                {
                    if (listPhoto[i] != null)
                    {
                        // Existing widgets are redrawn asynchronously. The request below is sent
                        // regardless of s_RequireList and is not recorded there.
                        listPhoto[i].RefreshPhotoASync();
                    }
                }
            }
        }

        //请求获取玩家头像信息
        RequirePhotoInfo(roleId);
    }

    /// <summary>
    /// 重置参数。
    /// </summary>
    private static void ResetValue()
    {
        // The scratch fields are cleared after each public call so one role's ugly-photo state
        // never carries into the next.
        sTempShowUgly = false;
        sTempUglyPhotoName = null;
    }

    /// <summary>
    /// 请求玩家头像信息
    /// </summary>
    private static void RequirePhotoInfo(uint roleId)
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_GetPhotoInfoReq { m_nRoleId = roleId });
    }
}
