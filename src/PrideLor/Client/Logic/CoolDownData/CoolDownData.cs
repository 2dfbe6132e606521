using System;
using System.Collections.Generic;
using PrideLor.Client.Network.Item;

namespace PrideLor.Client.Logic.CoolDownData
{
    /// <summary>
    /// 道具冷却: the seconds left before items of each cooldown tag can be used again. The server
    /// sends the whole table once (then IsCoolDownDataLoaded) and single tags as they change; the
    /// main loop counts every tag down with the frame time.
    /// </summary>
    public class CoolDownData
    {
        private static Dictionary<ushort, float> s_CoolDowns = new Dictionary<ushort, float>();
        private static bool s_Loaded = false;

        public static bool IsCoolDownDataLoaded
        {
            get { return s_Loaded; }
        }

        public static void SerializeCoolDownData(List<CoolDownInfo> list)
        {
            s_CoolDowns.Clear();
            for (int i = 0; i < list.Count; i++)
            {
                UpdateCoolDown(list[i]);
            }
            s_Loaded = true;
        }

        public static void UpdateCoolDown(CoolDownInfo info)
        {
            s_CoolDowns[info.m_nType] = info.m_nDuration;
        }

        /// <summary>
        /// Whole seconds left, rounded up, so a tag reads 0 only once its time is all gone.
        /// </summary>
        public static int GetCoolDownTime(ushort tag)
        {
            float left = 0f;
            s_CoolDowns.TryGetValue(tag, out left);
            return (int)Math.Ceiling(left);
        }

        public static void Update(float deltaTime)
        {
            List<ushort> tags = new List<ushort>(s_CoolDowns.Keys);
            for (int i = 0; i < tags.Count; i++)
            {
                float left = s_CoolDowns[tags[i]] - deltaTime;
                if (left > 0f)
                {
                    s_CoolDowns[tags[i]] = left;
                }
                else
                {
                    s_CoolDowns.Remove(tags[i]);
                }
            }
        }

        public static void ClearData()
        {
            s_CoolDowns.Clear();
            s_Loaded = false;
        }
    }
}
