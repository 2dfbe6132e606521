using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network.MiShu;

namespace PrideLor.Client.Logic.MiShu
{
    /// <summary>
    /// Static store of the features the secretary pushes to the player (MSG_S2C_PushFunction fills
    /// it, MSG_S2C_PushNewFunction moves the newly pushed ones to the front), and of the new-player
    /// protection flag that comes with the full list.
    /// </summary>
    public class PushFuncData
    {
        /// <summary>
        /// Seconds between two reminders while the new-player protection lasts.
        /// </summary>
        private const float SHOW_TIPS_INTERVAL = 300f;

        private static Dictionary<UInt16, PushFunctionInfo> m_FuncDic = new Dictionary<UInt16, PushFunctionInfo>();
        private static List<PushFunctionInfo> m_CurFuncList = null;
        private static bool m_IsNewProtect = false;
        private static bool m_HasNewPush = false;
        private static float m_ShowTipsTime = 0f;
        static Callback s_NewPushDelegate = null;

        public static List<PushFunctionInfo> CurFuncList
        {
            get { return m_CurFuncList; }
        }

        public static bool IsNewProtect
        {
            get { return m_IsNewProtect; }
        }

        /// <summary>
        /// Red dot of the secretary's push tab; every assignment fires the registered listeners.
        /// </summary>
        public static bool HasNewPush
        {
            get { return m_HasNewPush; }
            set
            {
                m_HasNewPush = value;
                if (null != s_NewPushDelegate)
                    s_NewPushDelegate();
            }
        }

        public static void InitFuncDicData(List<PushFunctionInfo> funcList, bool isNewProtect)
        {
            m_IsNewProtect = isNewProtect;
            m_ShowTipsTime = 0f;
            m_FuncDic.Clear();
            m_CurFuncList = new List<PushFunctionInfo>();
            if (null != funcList)
            {
                for (int i = 0; i < funcList.Count; ++i)
                {
                    m_FuncDic[funcList[i].m_functionID] = funcList[i];
                    m_CurFuncList.Add(funcList[i]);
                }
            }
        }

        /// <summary>
        /// The pushed functions that are already known go to the front of the list, in push order,
        /// flagged as recommended; the previous recommendations are cleared.
        /// </summary>
        public static void RefreshFuncDicOrder(List<PushFunctionInfo> funcList)
        {
            if (null == funcList || null == m_CurFuncList)
                return;

            for (int i = 0; i < m_CurFuncList.Count; ++i)
            {
                m_CurFuncList[i].m_IsRecommend = false;
            }

            List<PushFunctionInfo> front = new List<PushFunctionInfo>();
            for (int i = 0; i < funcList.Count; ++i)
            {
                PushFunctionInfo info = null;
                if (m_FuncDic.TryGetValue(funcList[i].m_functionID, out info) && !front.Contains(info))
                {
                    info.m_IsRecommend = true;
                    front.Add(info);
                }
            }

            if (front.Count > 0)
            {
                m_CurFuncList.RemoveAll(front.Contains);
                m_CurFuncList.InsertRange(0, front);
                HasNewPush = true;
            }
        }

        /// <summary>
        /// Called each frame while the protection lasts: every SHOW_TIPS_INTERVAL seconds the push
        /// red dot is raised again to lead the player back to the secretary.
        /// </summary>
        public static void UpdateShowTips(float deltaTime)
        {
            m_ShowTipsTime += deltaTime;
            if (m_ShowTipsTime >= SHOW_TIPS_INTERVAL)
            {
                m_ShowTipsTime = 0f;
                HasNewPush = true;
            }
        }

        public static void RegisterOnNewPush(Callback onNewPush)
        {
            s_NewPushDelegate += onNewPush;
        }

        public static void UnRegisterOnNewPush(Callback onNewPush)
        {
            s_NewPushDelegate -= onNewPush;
        }
    }
}
