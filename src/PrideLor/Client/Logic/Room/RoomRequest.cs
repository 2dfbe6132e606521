/*
 * Static holder for a room-entry request. EnterRoom records the target room ID and whether the
 * room has a password and resets any earlier password; EnterPwd then fills in the password. Clear
 * returns all three fields to zero, false and empty. State is shared process-wide through static
 * fields, so the expected order is EnterRoom, optionally EnterPwd, then Clear.
 */
using System;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data;

namespace PrideLor.Client.Logic.Room
{
    /// <summary>
    /// 进入房间时，请求服务器记录的状态
    /// </summary>
    public class RoomRequest
    {
        public static uint m_RoomID = 0;
        public static bool m_HasPwd = false;
        public static string m_RoomPwd = String.Empty;

        //-----------------------------------------------------------------------
        /// <summary>
        /// 进入房间：填充请求ID
        /// </summary>
        /// <param name="roomID">成功返回有效ID,失败为0</param>
        /// <param name="hasPwd">成功返回是否有密码,失败则false</param>
        public static void EnterRoom(UInt32 roomID,bool hasPwd)
        {
            m_RoomID = roomID;
            m_HasPwd = hasPwd;
            // Resetting here keeps a password entered for a previous room from carrying over to
            // this one.
            m_RoomPwd = String.Empty;
        }

        //-----------------------------------------------------------------------
        /// <summary>
        /// 进入房间：填充密码
        /// </summary>
        /// <param name="roomPwd">房间密码</param>
        public static void EnterPwd(string roomPwd)
        {
            m_RoomPwd = roomPwd;
        }

        //-----------------------------------------------------------------------
        /// <summary>
        /// 进入房间：清除数据
        /// </summary>
        public static void Clear()
        {
            m_RoomID = 0;
            m_HasPwd = false;
            m_RoomPwd = String.Empty;
        }
    }
}
