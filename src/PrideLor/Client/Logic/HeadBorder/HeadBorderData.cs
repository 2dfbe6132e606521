using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.HeadBorder;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Player;
using UnityEngine;

namespace PrideLor.Client.Logic.HeadBorder
{
    /// <summary>
    /// The head border the player wears, the borders the player owns with their time left, the
    /// borders not looked at yet, and the event the screens listen on when it changes. Cleared when
    /// the player leaves the world.
    /// </summary>
    public static class HeadBorderData
    {
        public static ushort CurrentPhotoBoxID;

        public static event Callback<ushort> CurrentHeadBorderChangedEvent;

        private static List<ushort> s_UncheckedHeadBorders = new List<ushort>();

        private static Dictionary<ushort, MsgHeadBoderInfo> s_OwnHeadBorders = new Dictionary<ushort, MsgHeadBoderInfo>();

        /// <summary>
        /// Some head border the player has not looked at yet shows its red point.
        /// </summary>
        public static bool GetRedPointState()
        {
            return s_UncheckedHeadBorders.Count > 0;
        }

        public static bool GetRedPointState(ushort headBorderId)
        {
            return s_UncheckedHeadBorders.Contains(headBorderId);
        }

        /// <summary>
        /// Some head border of the tab has not been looked at yet.
        /// </summary>
        public static bool GetRedPointStateByTabID(ushort tabID)
        {
            for (int i = 0; i < s_UncheckedHeadBorders.Count; i++)
            {
                CHeadBorderInfo info = StaticData.HeadBorderMgr.GetPhotoBoxInfoByID(s_UncheckedHeadBorders[i]);
                if (info != null && info.TabID == tabID)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The player has looked at a head border: its red point goes and the server is told once.
        /// </summary>
        public static void SetHeadBoderChecked(ushort headBorderId)
        {
            if (s_UncheckedHeadBorders.Remove(headBorderId))
            {
                NetworkMgr.SendMsg(new GameMsg_C2S_HeadBorder_Checked { m_nHeadBorderId = headBorderId });
            }
        }

        public static List<CHeadBorderInfo> GetPhotoBoxListByTabID(ushort tabID)
        {
            return StaticData.HeadBorderMgr.GetPhotoBoxListByTabID(tabID);
        }

        /// <summary>
        /// Seconds left of an owned head border: -1 for one without end (a negative duration),
        /// 0 for one not owned or run out.
        /// </summary>
        public static float GetSurplusTime(ushort headBorderId)
        {
            MsgHeadBoderInfo info = null;
            if (!s_OwnHeadBorders.TryGetValue(headBorderId, out info))
            {
                return 0f;
            }
            if (info.Duration < 0)
            {
                return -1f;
            }
            float left = info.Duration - (Time.realtimeSinceStartup - info.TimerStart);
            return left > 0f ? left : 0f;
        }

        public static bool IsGet(ushort headBorderId)
        {
            return GetSurplusTime(headBorderId) != 0f;
        }

        /// <summary>
        /// The head border worn and those owned, as the server sends them on login.
        /// </summary>
        public static void InitData(GameMsg_S2C_HeadBorder_InitDataRes res)
        {
            CurrentPhotoBoxID = res.m_nCurrentPhotoBox;
            s_OwnHeadBorders.Clear();
            s_UncheckedHeadBorders.Clear();
            for (int i = 0; i < res.m_listOwnHeadBoder.Count; i++)
            {
                MsgHeadBoderInfo info = res.m_listOwnHeadBoder[i];
                info.TimerStart = Time.realtimeSinceStartup;
                s_OwnHeadBorders[info.HeadBorderID] = info;
                if (!info.HasChecked)
                {
                    s_UncheckedHeadBorders.Add(info.HeadBorderID);
                }
            }
        }

        /// <summary>
        /// A head border got or renewed: owned from now for its duration, not looked at yet.
        /// </summary>
        public static void SyncHeadBorder(GameMsg_S2C_HeadBoder_Sync res)
        {
            s_OwnHeadBorders[res.m_nHeadBoderID] = new MsgHeadBoderInfo { HeadBorderID = res.m_nHeadBoderID, Duration = res.m_nDuration, TimerStart = Time.realtimeSinceStartup };
            if (!s_UncheckedHeadBorders.Contains(res.m_nHeadBoderID))
            {
                s_UncheckedHeadBorders.Add(res.m_nHeadBoderID);
            }
        }

        public static void CurrentHeadBorderChanged(ushort headBorderId)
        {
            if (CurrentHeadBorderChangedEvent != null)
            {
                CurrentHeadBorderChangedEvent(headBorderId);
            }
        }

        public static void ClearData()
        {
            CurrentPhotoBoxID = 0;
            s_UncheckedHeadBorders.Clear();
            s_OwnHeadBorders.Clear();
        }
    }
}
