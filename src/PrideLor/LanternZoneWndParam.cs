/*
 * Window parameters held as public bytes for zone type, star count, and current and next stage,
 * plus the flags m_AutoStart and m_OpenDust, all starting at zero or false.
 */
using UnityEngine;

namespace PrideLor
{
    namespace Client
    {
        namespace Common
        {
            /// <summary>
            /// 灯灭区相关参数
            /// </summary>
            public class LanternZoneWndParam
            {
                public byte m_EnterZoneType = 0;
                public byte m_StarCount = 0;
                public byte m_CurStage = 0;
                public byte m_NextStage = 0;
                public bool m_AutoStart = false;
                public bool m_OpenDust = false;
            }
        }
    }
}
