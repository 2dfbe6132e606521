/*
 * Holds a vehicle ID, an invite ID, an invite name that defaults to empty, and a 16-bit scene ID,
 * all as public fields.
 */
using UnityEngine;
using System;

namespace PrideLor
{
    namespace Client
    {
        namespace Common
        {
            /// <summary>
            /// 飞碟邀请信息
            /// </summary>
            public class VehicleInviteInfo
            {
                public UInt32 m_nVehicleID;
                public UInt32 m_nInviteID;
                public String m_strInviteName = string.Empty;
                public UInt16 m_nSceneID;
            }
        }
    }
}
